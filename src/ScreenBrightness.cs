/*
 * Static wrapper that calls setBrightness and getBrightness on an Android Java class, whose object
 * is created once in the static constructor.
 */
using UnityEngine;

public class ScreenBrightness
{
	static AndroidJavaObject androidJavaObject;

	static ScreenBrightness ()
	{
		androidJavaObject = new AndroidJavaObject ("jp.dorlero.screenbrightness.lib.ScreenBrightness");
	}
		

	public static void SetBrightness (float val)
	{
		if (androidJavaObject != null) {
			androidJavaObject.CallStatic ("setBrightness", val);
		}
	}

	public static float GetBrightness ()
	{
		if (androidJavaObject != null) {
			return androidJavaObject.CallStatic<float> ("getBrightness");
		}

		// -1 signals that no Java object exists.
		return -1;
	}
}
