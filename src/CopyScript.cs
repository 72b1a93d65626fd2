/*
 * Holds static share text and app identifiers for social posts, email and the review prompt. The
 * menu group promotes the game in general, and the game group reports a finished level.
 */
using UnityEngine;

public class CopyScript : MonoBehaviour 
{

	//twitter token
	public static string twitterKey = "YOUR_TWITTER_CONSUMER_KEY";
	/// <summary>
	/// These are public static fields rather than constants, so any code can reassign them at
	/// runtime and every later reader sees the new value.
	/// </summary>
	public static string twitterSecret = "YOUR_TWITTER_CONSUMER_SECRET";

	//Facebook Twitter sharing copy
	public static string facebookId = "YOUR_FACEBOOK_APP_ID";

	/// <summary>
	/// The menu group's strings are complete text with no format slots, so they can be used exactly
	/// as they are.
	/// </summary>
	public static string menuFacebookLink = "http://links.example/copter3d";
	public static string menuFacebookLinkName = "Play Paper Glider Crazy Copter 3D for FREE on iPhone/iPad";
	public static string menuFacebookLinkToImage = "http://scores.games.example/images/crazycopter3d/icon_crazycopter3d_75.png";
	public static string menuFacebookCaption = "Experience the thrill of this explosive racing adventure! Escape burning barns and the savage Jungle in over 60 levels of enemy dodging action! Can you master the Crazy Copter?";
	public static string menuTwitterStatus = "Play Crazy Copter 3D!? This explosive adventure is FREE on iPhone/iPad! You have 60+ levels to master the Crazy Copter! http://links.example/copter3d";
	public static string menuEmailAddress = "";
	public static string menuEmailSubject = "Play Paper Glider Crazy Copter 3D for FREE on Android!";
	/// <summary>
	/// The body is built from four joined literals, and the \n escapes put line breaks and blank
	/// lines between the pitch, the store link and the closing link.
	/// </summary>
	public static string menuEmailBody = "Experience the thrill of this explosive racing adventure!\n"+
										 "https://market.android.com/details?id=com.example.copter3d\n\n"+ 
										"Escape burning barns and the savage Jungle in over 60 levels of enemy dodging action! Can you master the Crazy Copter?" + 
										"\n\nPlay here:\nhttps://market.android.com/details?id=com.example.copter3d";
	
	public static string gameFacebookLink = "http://itunes.apple.com/app/id000000000";
	/// <summary>
	/// {0}, {1} and {2} are composite-format slots, so callers must pass three arguments to
	/// string.Format. With fewer arguments, string.Format throws a FormatException.
	/// </summary>
	public static string gameFacebookLinkName = "I completed {0} Level {1} in {2}!";
	public static string gameFacebookLinkToImage = "http://scores.games.example/images/crazycopter3d/icon_crazycopter3d_75.png";
	public static string gameFacebookCaption = "Experience Paper Glider Crazy Copter 3D! Escape burning barns and the savage Jungle in over 60 levels of enemy dodging action! Can you master the Crazy Copter?";
	/// <summary>
	/// Uses the same three slots as the Facebook name, so the same three arguments fill both.
	/// </summary>
	public static string gameTwitterStatus = "I completed {0} Level {1} in {2}! Play 60+ levels Crazy Copter 3D - FREE on iPhone/iPad! Can you master the Crazy Copter?! http://links.example/copter3d";
	public static string gameEmailAddress = "";
	public static string gameEmailSubject = "Play Paper Glider Crazy Copter 3D for FREE on Android!";
	/// <summary>
	/// The three slots appear only in the first sentence, and the rest of the body matches the menu
	/// email body.
	/// </summary>
	public static string gameEmailBody = "I finished {0} Level {1} in {2}! Experience the thrill of this explosive racing adventure.\n"+
									  "https://market.android.com/details?id=com.example.copter3d\n\n"+ 
									  "Escape burning barns and the savage Jungle in over 60 levels of enemy dodging action! Can you master the Crazy Copter?" + 
									  "\n\nPlay here:\nhttps://market.android.com/details?id=com.example.copter3d";

	/// <summary>
	/// Feedback group: the address and subject for a support email.
	/// </summary>
	public static string feedbackEmailAddress = "support@games.example";
	public static string feedbackEmailSubject = "Paper Glider Crazy Copter 3D (Android)";
	public static string feedbackEmailBody = "";

	//App Review Box
	public static string reviewTitle = "Review";
	/// <summary>
	/// Title, message and target for the app review prompt.
	/// </summary>
	public static string reviewMessage = "Please feel free to review Crazy Copter 3D, we'd really appreciate it! Thanks.";
	public static string reviewURL = "http://itunes.apple.com/app/id000000000";
	
}
