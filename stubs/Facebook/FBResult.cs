// Stand-in for the Facebook SDK for Unity's FBResult: the answer handed to a FacebookDelegate.
using UnityEngine;

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}
