using System.IO;
using UnityEngine;
using Xunit;

public class ShareServiceTests
{
    [Fact]
    public void SaveShareImageWritesThePngAndSendsItWithTheText()
    {
        StandIn.Reset();
        AndroidJavaObject.CallLog.Clear();
        string oldFolder = Application.DataFolder;
        // A fresh temporary folder keeps the written image apart from other tests. In finally it
        // is deleted and the old folder restored.
        Application.DataFolder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            new ShareService().SaveShareImage("Subject", "Look at my score", new Texture2D(8, 8));

            byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ShareImage.png"));
            // These four bytes open every PNG file's signature.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
            AssertIntentSent("image/*", "Look at my score");
        }
        finally
        {
            Directory.Delete(Application.DataFolder, true);
            Application.DataFolder = oldFolder;
        }
    }

    [Fact]
    public void ShareTextIntentSendsThePlainText()
    {
        StandIn.Reset();
        AndroidJavaObject.CallLog.Clear();

        new ShareService().ShareTextIntent("Subject", "Play with me");

        AssertIntentSent("text/plain", "Play with me");
    }

    private static void AssertIntentSent(string type, string text)
    {
        var log = AndroidJavaObject.CallLog;
        // The intent is the object setAction was called on. Every later check ties its call to
        // that same object, including the startActivity argument.
        AndroidJavaObject intent = log.Find(c => c.method == "setAction").target;
        Assert.Contains(log, c => c.target == intent && c.method == "setAction" && (string)c.args[0] == "android.content.Intent.ACTION_SEND");
        Assert.Contains(log, c => c.target == intent && c.method == "setType" && (string)c.args[0] == type);
        Assert.Contains(log, c => c.target == intent && c.method == "putExtra" && (string)c.args[0] == "android.content.Intent.EXTRA_TEXT" && (string)c.args[1] == text);
        Assert.Contains(log, c => c.method == "startActivity" && c.args[0] == intent);
    }
}
