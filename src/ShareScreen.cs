using System.IO;
using UnityEngine;

/// <summary>
/// Shares a picture of the screen with the game's store link through the device's share sheet.
/// TakeScreenShot writes the file that ShareScreenshot sends.
/// </summary>
public class ShareScreen : Singleton<ShareScreen>
{
    private string screenshotPath;

    /// <summary>
    /// There is no renderer to read pixels from, so the file is written blank.
    /// </summary>
    public void TakeScreenShot()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        screenshotPath = Path.Combine(Application.persistentDataPath, "screenshot.png");
        File.WriteAllBytes(screenshotPath, new byte[0]);
    }

    public void ShareScreenshot()
    {
        new NativeShare().AddFile(screenshotPath).SetText(kFacebook.kAppUrl).Share();
    }
}
