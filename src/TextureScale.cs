using UnityEngine;
using System;

/// <summary>
/// Resizes a texture in place, sampling its pixels bilinearly.
/// </summary>
public class TextureScale
{
	/// <summary>
	/// Each new pixel centre maps back into the old image and blends the four nearest old pixels.
	/// The caller applies the texture afterwards.
	/// </summary>
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] src = tex.GetPixels();
		int srcWidth = tex.width;
		int srcHeight = tex.height;
		Color[] dst = new Color[newWidth * newHeight];

		for (int y = 0; y < newHeight; y++)
		{
			float sy = Math.Clamp((y + 0.5f) * srcHeight / newHeight - 0.5f, 0f, srcHeight - 1);
			int y0 = (int)sy;
			int y1 = Math.Min(y0 + 1, srcHeight - 1);
			float ty = sy - y0;

			for (int x = 0; x < newWidth; x++)
			{
				float sx = Math.Clamp((x + 0.5f) * srcWidth / newWidth - 0.5f, 0f, srcWidth - 1);
				int x0 = (int)sx;
				int x1 = Math.Min(x0 + 1, srcWidth - 1);
				float tx = sx - x0;

				dst[y * newWidth + x] = Blend(Blend(src[y0 * srcWidth + x0], src[y0 * srcWidth + x1], tx), Blend(src[y1 * srcWidth + x0], src[y1 * srcWidth + x1], tx), ty);
			}
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
	}

	static Color Blend(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
