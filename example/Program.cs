// Starts the game on the engine stand-in and reads a player's commands, one a line, from the file named on
// the command line or from standard input, echoing each.
using System;
using System.IO;

class Program
{
	static void Main(string[] args)
	{
		var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Host.Start();
		Console.WriteLine(Host.Show());
		string line;
		while ((line = input.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			var output = Host.Do(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}
}
