// Stand-in for the SocialConector plugin, which hands a post to the phone's share sheet (Twitter,
// Facebook, LINE). There is no phone here: it prints the post it would hand over.
using UnityEngine;

public static class SocialConector
{
	public enum ServiceType { Twitter, Facebook, Line }

	public static void PostMessage (ServiceType type, string message)
	{
		PostMessage (type, message, string.Empty, string.Empty);
	}

	public static void PostMessage (ServiceType type, string message, string url, string imagePath)
	{
		Debug.Log ("SocialConector: " + type + " post \"" + message + "\" url \"" + url + "\" image \"" + imagePath + "\"");
	}
}
