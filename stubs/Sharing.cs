// Stand-in for the Ultimate Mobile sharing calls (UM_ShareUtility): prints where it would post, the text and the image's size.
using UnityEngine;

public static class UM_ShareUtility
{
	public static void FacebookShare(string text)
	{
		Post("Facebook", text, null);
	}

	public static void FacebookShare(string text, Texture2D texture)
	{
		Post("Facebook", text, texture);
	}

	public static void TwitterShare(string text)
	{
		Post("Twitter", text, null);
	}

	public static void TwitterShare(string text, Texture2D texture)
	{
		Post("Twitter", text, texture);
	}

	public static void ShareMedia(string caption, string text)
	{
		Post("Share sheet", caption + ": " + text, null);
	}

	public static void ShareMedia(string caption, string text, Texture2D texture)
	{
		Post("Share sheet", caption + ": " + text, texture);
	}

	public static void WhatsappShare(string text, Texture2D texture)
	{
		Post("WhatsApp", text, texture);
	}

	static void Post(string where, string text, Texture2D texture)
	{
		// Nothing is shared or opened and the call returns at once, unlike the real share calls,
		// which open a share screen.
		Debug.Log(where + ": " + text + (texture is null ? string.Empty : " [image " + texture.width + "x" + texture.height + "]"));
	}
}
