/*
 * Three static palettes of five colours each, blue, orange and green, built from hex strings
 * through Util.parseRGB when the class is first used.
 */
using UnityEngine;
public class GameUtil {

	public static Color[] blueColors = {
		Util.parseRGB("1d3a53"),
		Util.parseRGB("83fffe"),
		Util.parseRGB("84bce9"),
		Util.parseRGB("a3cfe5"),
		Util.parseRGB("b8dae0")
	};
	
	public static Color[] orangeColors = {
		Util.parseRGB("53311d"),
		Util.parseRGB("efe700"),
		Util.parseRGB("e4bb6e"),
		Util.parseRGB("e4af52"),
		Util.parseRGB("e1bd5d")
	};
	
	/// <summary>
	/// The green palette repeats its second entry in the third slot.
	/// </summary>
	public static Color[] greenColors = {
		Util.parseRGB("325F2B"),
		Util.parseRGB("B7DC00"),
		Util.parseRGB("B7DC00"),
		Util.parseRGB("86ba00"),
		Util.parseRGB("68b100")
	};

}
