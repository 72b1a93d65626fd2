/*
 * Share and feedback handlers. The email methods hide ads, log an analytics event and open the
 * native email composer with text from CopyScript. In-game variants fill the stage, level and
 * score into the message body, and the refresh methods do the same for the Twitter label text.
 */
using UnityEngine;

public class SocialMediaScript : MonoBehaviour
{

	public UIButton twitterLogoutButton;
	public SpriteText twitterCopy;
	
	private bool inGame;
	
	private bool mustPostFacebook;
	private bool mustPostTwitter;
	
	
	static bool needInitializing = true;

	void Start()
	{

	}
	
	void OnDisable()
	{
	
	}
	
	#region Twitter
	void twitterLogin()
	{
	

	}
	
	
	void twitterLoginFailed( string error )
	{
	
	}
	
	
	void twitterPost()
	{

	}
	
	void twitterPostFailed( string error )
	{

	}
	#endregion
	
	#region FaceBook
	
	
	void facebookLogin()
	{
	
	}
	
	
	void facebookPost()
	{
	
	}
	#endregion
	
	/// <summary>
	/// Stage, level and score fill placeholders {0}, {1} and {2} in the format string.
	/// </summary>
	string FormatString(string format, string stage, string level, string score)
	{
		return string.Format(format, stage, level, score);
	}
	
	public void MenuShareFacebook()
	{
	
	}
	
	public void GameShareFacebook(string stage, string level, string score)
	{
	
	}
	
	public void GameShareTwitter(string stage, string level, string score)
	{
	
	}
	
	public void MenuShareTwitter()
	{
		
	}
	
	public void TwitterLogout()
	{

	}

	//share email
	public void GameShareEmail(string stage, string level, string score)
	{
		FlurryAndroid.logEvent("Email share from in game");
		AdManager.SetHidden(true);
		// Marks the share as coming from gameplay; MenuShareEmail sets this to false.
		inGame = true;
		EtceteraAndroid.showEmailComposer( CopyScript.gameEmailAddress, CopyScript.gameEmailSubject, FormatString( CopyScript.gameEmailBody, stage, level, score ), false );

	}
	
	public void MenuShareEmail()
	{
		FlurryAndroid.logEvent("Pressed share from options");
		AdManager.SetHidden(true);
		inGame = false;
		EtceteraAndroid.showEmailComposer( CopyScript.menuEmailAddress, CopyScript.menuEmailSubject, CopyScript.menuEmailBody, false );
	}

	public void Feedback()
	{
		// Unlike the share methods, this leaves ads and inGame untouched.
		EtceteraAndroid.showEmailComposer(CopyScript.feedbackEmailAddress, CopyScript.feedbackEmailSubject, CopyScript.feedbackEmailBody, false);
	}
	
	public void Review()
	{
	
	}
	

	public void GameRefreshSpriteText(string stage, string level, string score)
	{
		// Uses the same placeholder order as the email body.
		twitterCopy.Text = FormatString(CopyScript.gameTwitterStatus, stage, level, score );
	}
	
	
	public void MenuRefreshSpriteText()
	{
		twitterCopy.Text = CopyScript.menuTwitterStatus;
	}
}
