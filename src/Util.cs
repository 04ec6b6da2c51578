using UnityEngine;

public class Util
{
	/// <summary>
	/// Parses a hex colour such as "1d3a53".
	/// </summary>
	public static Color parseRGB(string hex)
	{
		int rgb = System.Convert.ToInt32(hex, 16);
		return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
	}

	public static void removeChildren(Transform t)
	{
		foreach (Transform child in t)
		{
			Object.Destroy(child.gameObject);
		}
	}
}
