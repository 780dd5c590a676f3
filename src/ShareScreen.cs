using System.IO;
using UnityEngine;

/// <summary>
/// Shares a picture of the screen with the game's store link through the device's share sheet.
/// TakeScreenShot writes the file that ShareScreenshot sends.
/// </summary>
public class ShareScreen : Singleton<ShareScreen>
{
    private string screenshotPath;

    public void TakeScreenShot()
    {
        screenshotPath = Path.Combine(Application.persistentDataPath, "screenshot.png");
        ScreenCapture.CaptureScreenshot(screenshotPath);
    }

    public void ShareScreenshot()
    {
        new NativeShare().AddFile(screenshotPath).SetText(kFacebook.kAppUrl).Share();
    }
}
