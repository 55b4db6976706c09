// Stand-in for the NativeShare plugin (no OS share sheet here): Share logs the subject, text and file, and keeps
// the shared NativeShare in Last for tests.
using UnityEngine;

public class NativeShare
{
	/// <summary>The last NativeShare that was shared.</summary>
	public static NativeShare Last;

	public string subject, text, file;

	public NativeShare AddFile(string filePath)
	{
		file = filePath;
		return this;
	}

	public NativeShare SetSubject(string subject)
	{
		this.subject = subject;
		return this;
	}

	public NativeShare SetText(string text)
	{
		this.text = text;
		return this;
	}

	public void Share()
	{
		Last = this;
		Debug.Log("Share: " + subject + " | " + text + " | " + file);
	}
}
