using System;
using System.IO;
using UnityEngine;

public class ShareService
{
	public void SaveShareImage(string subject, string text, Texture2D image)
	{
		byte[] png = ImageConversion.EncodeToPNG(image);
		// The file name is fixed, so each call overwrites the image from the previous share.
		string path = Application.persistentDataPath + "/ShareImage.png";
		// The write must complete before the intent starts, because the receiving app reads the
		// file by its path.
		File.WriteAllBytes(path, png);
		StartImageShareIntent(path, subject, text, image);
	}

	public void ShareTextIntent(string subject, string text)
	{
		StartTextShareIntent(subject, text);
	}

	/// <summary>
	/// Takes text first and subject second, the reverse of ShareTextIntent, and swaps them when
	/// forwarding.
	/// </summary>
	public void ShareText(string text, string subject) { ShareTextIntent(subject, text); }
	public void Share(string text, string subject) { ShareTextIntent(subject, text); }

	private void StartImageShareIntent(string path, string subject, string text, Texture2D image)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[0]);
		intent.Call<AndroidJavaObject>("setAction", new object[]
		{
			intentClass.GetStatic<string>("ACTION_SEND")
		});
		intent.Call<AndroidJavaObject>("setType", new object[]
		{
			"image/*"
		});
		intent.Call<AndroidJavaObject>("putExtra", new object[]
		{
			intentClass.GetStatic<string>("EXTRA_SUBJECT"),
			subject
		});
		// The subject goes in both EXTRA_SUBJECT and EXTRA_TITLE, so a receiver that reads either
		// key gets it.
		intent.Call<AndroidJavaObject>("putExtra", new object[]
		{
			intentClass.GetStatic<string>("EXTRA_TITLE"),
			subject
		});
		intent.Call<AndroidJavaObject>("putExtra", new object[]
		{
			intentClass.GetStatic<string>("EXTRA_TEXT"),
			text
		});
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject file = new AndroidJavaObject("java.io.File", new object[]
		{
			path
		});
		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromFile", new object[]
		{
			file
		});
		// EXTRA_STREAM is added only when the file exists; otherwise the intent still starts,
		// carrying just the subject and text.
		if (file.Call<bool>("exists", new object[0]))
		{
			intent.Call<AndroidJavaObject>("putExtra", new object[]
			{
				intentClass.GetStatic<string>("EXTRA_STREAM"),
				uri
			});
		}
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// currentActivity is the activity hosting the Unity player, and startActivity needs it.
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", new object[]
		{
			intent
		});
	}

	private void StartTextShareIntent(string subject, string text)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[0]);
		intent.Call<AndroidJavaObject>("setAction", new object[]
		{
			intentClass.GetStatic<string>("ACTION_SEND")
		});
		// text/plain tells receivers to expect only the string extras.
		intent.Call<AndroidJavaObject>("setType", new object[]
		{
			"text/plain"
		});
		intent.Call<AndroidJavaObject>("putExtra", new object[]
		{
			intentClass.GetStatic<string>("EXTRA_SUBJECT"),
			subject
		});
		intent.Call<AndroidJavaObject>("putExtra", new object[]
		{
			intentClass.GetStatic<string>("EXTRA_TITLE"),
			subject
		});
		intent.Call<AndroidJavaObject>("putExtra", new object[]
		{
			intentClass.GetStatic<string>("EXTRA_TEXT"),
			text
		});
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", new object[]
		{
			intent
		});
	}

	public ShareService()
	{
	}
}
