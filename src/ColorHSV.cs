/*
 * Converts a Color to hue, saturation and value and back again, keeping alpha unchanged. The
 * constructor finds the largest and smallest channels and takes the hue from whichever channel is
 * largest. ToColor reverses this by 60-degree sector.
 */
using UnityEngine;

[System.Serializable]
public class ColorHSV
{
	public float h; //0..360
	public float s;
	public float v;
	public float a;
	
	public ColorHSV(Color color)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;
		
		h = 0;
		if (delta > 0)
		{
			if (max == color.r) h = 60 * (((color.g - color.b) / delta) % 6);
			else if (max == color.g) h = 60 * ((color.b - color.r) / delta + 2);
			else h = 60 * ((color.r - color.g) / delta + 4);
		}
		// The red-max branch can give a negative hue. For magenta (1, 0, 1), (0 - 1) / 1 % 6 is
		// -1, which gives -60 and wraps to 300.
		if (h < 0) h += 360;
		
		// For black, max is 0, so saturation is set to 0 and the division by zero is avoided.
		s = max > 0 ? delta / max : 0;
		v = max;
		a = color.a;
	}
	
	public virtual Color ToColor()
	{
		// Only saturation is clamped. A hue of 360 or more falls into the last sector. For h = 90,
		// (90 / 60) % 2 is 1.5, so x = c * 0.5.
		float sat = Mathf.Clamp(s, 0, 1);
		float c = v * sat;
		float x = c * (1 - Mathf.Abs((h / 60) % 2 - 1));
		float m = v - c;
		
		if (h < 60) return new Color(c + m, x + m, m, a);
		else if (h < 120) return new Color(x + m, c + m, m, a);
		else if (h < 180) return new Color(m, c + m, x + m, a);
		else if (h < 240) return new Color(m, x + m, c + m, a);
		else if (h < 300) return new Color(x + m, m, c + m, a);
		else return new Color(c + m, m, x + m, a);
	}
}
