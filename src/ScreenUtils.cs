using UnityEngine;

public class ScreenUtils
{
	/// <summary>
	/// Sizes the main camera so that it shows the given number of world units across the screen's width.
	/// </summary>
	public static void init(int unitsAcross)
	{
		Camera.main.orthographicSize = unitsAcross / Camera.main.aspect / 2f;
	}
}
