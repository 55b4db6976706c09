/*
 * Captures the current screen and hands it to the native share sheet, with the player's level
 * count, victory count and coin total in the text. ButtonShare reads the three PlayerPrefs values
 * into strings first, then starts the coroutine that grabs, saves and shares the image.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareScreenShot : MonoBehaviour
{
    private string shareLevelUnlock;
    private string shareVictoryTimes;
    private string shareTotalCoins;
    public string subject = "Defense Zone – Epic Battles";

    public string URLShare = string.Empty;

    public void ButtonShare()
    {
        SoundManager.instance.CameraCapture();
        shareLevelUnlock = string.Empty + PlayerPrefs.GetInt("CountLevelPass");
        shareVictoryTimes = string.Empty + PlayerPrefs.GetInt("VictoryTimes");
        shareTotalCoins = string.Empty + PlayerPrefs.GetInt("Money");
        StartCoroutine(TakeSSAndShare());
    }

    private IEnumerator TakeSSAndShare()
    {
        // ReadPixels has to run after the frame has finished rendering, otherwise the capture can
        // be incomplete.
        yield return new WaitForEndOfFrame();

        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // The file name is fixed, so each share overwrites the previous image.
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());
        GameObject.Destroy(ss);
        new NativeShare().AddFile(filePath)
            .SetSubject(subject).SetText("Defense Zone – Epic Battles -Survival war between humans and monsters " +
            " |Total Level Unlock: "+ shareLevelUnlock +
            " |Victory Times: " + shareVictoryTimes +
            "|My Total Coins|" +shareTotalCoins + 
            " Link Download:"+URLShare)
            .Share();
    }
}
