using System;
using System.IO;
using UnityEngine;

public class ShareService
{
	public void SaveShareImage(string subject, string text, Texture2D image)
	{
		byte[] d = ImageConversion.EncodeToPNG(image);
		// The file name is fixed, so each call overwrites the previous picture and only the latest
		// one is kept.
		string e = Application.persistentDataPath + "/ShareImage.png";
		File.WriteAllBytes(e, d);
		StartImageShareIntent(e, subject, text, image);
	}

	public void ShareTextIntent(string subject, string text)
	{
		StartTextShareIntent(subject, text);
	}

	public void ShareText(string text, string subject) { ShareTextIntent(subject, text); }
	public void Share(string text, string subject) { ShareTextIntent(subject, text); }

	private void StartImageShareIntent(string path, string subject, string text, Texture2D image)
	{
		AndroidJavaClass @androidJavaClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject @androidJavaObject = new AndroidJavaObject("android.content.Intent", new object[0]);
		// Java's setter returns the same Intent, which is changed in place, so the returned object
		// is ignored.
		@androidJavaObject.Call<AndroidJavaObject>("setAction", new object[]
		{
			@androidJavaClass.GetStatic<string>("ACTION_SEND")
		});
		// The wildcard type offers every app that accepts any image format, PNG included.
		@androidJavaObject.Call<AndroidJavaObject>("setType", new object[]
		{
			"image/*"
		});
		@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
		{
			@androidJavaClass.GetStatic<string>("EXTRA_SUBJECT"),
			subject
		});
		// The subject also goes in EXTRA_TITLE, so targets that read either key get the same
		// string.
		@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
		{
			@androidJavaClass.GetStatic<string>("EXTRA_TITLE"),
			subject
		});
		@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
		{
			@androidJavaClass.GetStatic<string>("EXTRA_TEXT"),
			text
		});
		AndroidJavaClass @androidJavaClass2 = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject @androidJavaObject2 = new AndroidJavaObject("java.io.File", new object[]
		{
			path
		});
		AndroidJavaObject @androidJavaObject3 = @androidJavaClass2.CallStatic<AndroidJavaObject>("fromFile", new object[]
		{
			@androidJavaObject2
		});
		// EXTRA_STREAM is added only when the PNG exists at this path; otherwise the share sheet
		// still opens, with subject and text but no picture.
		if (@androidJavaObject2.Call<bool>("exists", new object[0]))
		{
			@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
			{
				@androidJavaClass.GetStatic<string>("EXTRA_STREAM"),
				@androidJavaObject3
			});
		}
		// The share sheet is started from Unity's current activity.
		AndroidJavaClass @androidJavaClass3 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = @androidJavaClass3.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", new object[]
		{
			@androidJavaObject
		});
	}

	/// <summary>
	/// This is the text-only variant, with no file written and no stream attached.
	/// </summary>
	private void StartTextShareIntent(string subject, string text)
	{
		AndroidJavaClass @androidJavaClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject @androidJavaObject = new AndroidJavaObject("android.content.Intent", new object[0]);
		@androidJavaObject.Call<AndroidJavaObject>("setAction", new object[]
		{
			@androidJavaClass.GetStatic<string>("ACTION_SEND")
		});
		@androidJavaObject.Call<AndroidJavaObject>("setType", new object[]
		{
			"text/plain"
		});
		@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
		{
			@androidJavaClass.GetStatic<string>("EXTRA_SUBJECT"),
			subject
		});
		@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
		{
			@androidJavaClass.GetStatic<string>("EXTRA_TITLE"),
			subject
		});
		@androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[]
		{
			@androidJavaClass.GetStatic<string>("EXTRA_TEXT"),
			text
		});
		AndroidJavaClass @androidJavaClass2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = @androidJavaClass2.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", new object[]
		{
			@androidJavaObject
		});
	}

	public ShareService()
	{
	}
}
