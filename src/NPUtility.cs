using UnityEngine;

/// <summary>
/// Device checks shared by the layout scripts.
/// </summary>
public static class NPUtility
{
	/// <summary>
	/// A tablet is a screen whose diagonal, from its size in pixels and its dpi, is 7 inches or more.
	/// </summary>
	public static bool IsTablet()
	{
		float inches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
		return inches >= 7.0f;
	}
}
