// Stand-in for the Etcetera Android plug-in: native alerts, progress dialogs and the email
// composer. Each is printed; the open alert keeps its buttons until the host answers one.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	static string[] openButtons;

	public static void showAlert(string title, string message, string positiveButton)
	{
		showAlert(title, message, positiveButton, null);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		openButtons = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
		Debug.Log(string.Format("[Alert] {0}: {1} [{2}]", title, message, string.Join("] [", openButtons)));
	}

	/// <summary>The buttons of the open alert, or null.</summary>
	public static string[] alertButtons { get { return openButtons; } }

	/// <summary>The host taps a button of the open alert.</summary>
	public static bool answerAlert(string button)
	{
		if (openButtons == null || Array.IndexOf(openButtons, button) < 0)
			return false;
		openButtons = null;
		EtceteraAndroidManager.Click(button);
		return true;
	}

	public static void showProgressDialog(string title, string message) { Debug.Log("[Progress] " + title + ": " + message); }
	public static void hideProgressDialog() { Debug.Log("[Progress] hidden"); }

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log(string.Format("[Email] to: {0} subject: {1}\n{2}", toAddress, subject, text));
	}

	internal static void Reset()
	{
		openButtons = null;
		EtceteraAndroidManager.Reset();
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	internal static void Click(string button) { alertButtonClickedEvent?.Invoke(button); }
	internal static void Reset() { alertButtonClickedEvent = null; }
}
