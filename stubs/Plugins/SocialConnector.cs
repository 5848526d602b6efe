// Stand-in for the SocialConnector sharing plug-in: Share prints the service, the text and whether
// the picture file exists.
using System.IO;

public static class SocialConnector {
	public enum ServiceType { TWITTER, FACEBOOK, LINE }

	public static void Share (string text, string textureUrl, ServiceType service) {
		PluginRunner.Print ("[share] " + service.ToString ().ToLower () + ": " + text + " (picture: " + (File.Exists (textureUrl) ? "yes" : "no") + ")");
	}
}
