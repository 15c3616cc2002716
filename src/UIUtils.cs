using UnityEngine;

public static class UIUtils
{
	public enum ScreenRatio { SIXTEEN_NINE, FOUR_THREE, FIVE_THREE, THREE_TWO }
	private static float[] ratios = { 16f / 9, 4f / 3, 5f / 3, 3f / 2 };
	
	/// <summary>
	/// The ratio nearest to the screen's width over its height.
	/// </summary>
	public static ScreenRatio GetScreenRatioIndex()
	{
		float r = (float)Screen.width / Screen.height;
		int nearest = 0;
		for (int i = 1; i < ratios.Length; i++)
		{
			if (System.Math.Abs(ratios[i] - r) < System.Math.Abs(ratios[nearest] - r))
			{
				nearest = i;
			}
		}
		return (ScreenRatio)nearest;
	}
}
