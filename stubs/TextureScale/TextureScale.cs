// Small working replacement for the TextureScale helper script, written from this project's calls.
using UnityEngine;

public static class TextureScale
{
    /// <summary>
    /// Resizes the texture in place, each new pixel blended from the four source pixels around it.
    /// </summary>
    public static void Bilinear(Texture2D texture, int newWidth, int newHeight)
    {
        Color[] source = texture.GetPixels();
        int width = texture.width;
        int height = texture.height;
        var result = new Color[newWidth * newHeight];

        for (int y = 0; y < newHeight; y++)
        {
            float sourceY = newHeight > 1 ? y * (height - 1f) / (newHeight - 1) : 0;
            int y0 = (int)sourceY;
            int y1 = Mathf.Min(y0 + 1, height - 1);
            for (int x = 0; x < newWidth; x++)
            {
                float sourceX = newWidth > 1 ? x * (width - 1f) / (newWidth - 1) : 0;
                int x0 = (int)sourceX;
                int x1 = Mathf.Min(x0 + 1, width - 1);
                Color bottom = Lerp(source[y0 * width + x0], source[y0 * width + x1], sourceX - x0);
                Color top = Lerp(source[y1 * width + x0], source[y1 * width + x1], sourceX - x0);
                result[y * newWidth + x] = Lerp(bottom, top, sourceY - y0);
            }
        }

        texture.Resize(newWidth, newHeight);
        texture.SetPixels(result);
        texture.Apply();
    }

    private static Color Lerp(Color a, Color b, float t)
    {
        return a * (1 - t) + b * t;
    }
}
