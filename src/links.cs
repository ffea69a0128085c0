using UnityEngine;

public class links
{
	public static string rate_us_link = "market://details?id=" + Application.identifier;
	public static string more_games_link = "market://search?q=pub:" + Application.companyName;
	public static string more_games_link1 = "https://play.google.com/store/apps/developer?id=" + Application.companyName;
	// Placeholders, to be filled in with the game's own pages.
	public static string privacy_link = "https://example.com/privacy";
	public static string fb_link = "https://example.com/facebook";
}
