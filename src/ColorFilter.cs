/*
 * Filter that shifts the red, green and blue of every pixel by fixed offsets and clamps each
 * channel to the range 0 to 1, leaving alpha unchanged. The one-argument Execute uses the offsets
 * given to the constructor; the four-argument Execute takes them on each call.
 */
using UnityEngine;

public class ColorFilter : Filter
{
    Color c;
    float r;
    float g;
    float b;


    public ColorFilter(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
    }

    /// <summary>
    /// Writes into inTex and returns that same texture, and Apply at the end uploads the changed
    /// pixels. Example: an r offset of 0.3 on a red value of 0.9 gives 1.2, which is clamped to 1.
    /// </summary>
    public Texture2D Execute(Texture2D inTex, float r, float g, float b)
    {
        for (int x = 0; x < inTex.width; x++)
        {
            for (int y = 0; y < inTex.height; y++)
            {
                c = inTex.GetPixel(x, y);
                c.r += r;
                c.g += g;
                c.b += b;

                if (c.r > 1)
                {
                    c.r = 1;
                }

                if (c.r < 0)
                {
                    c.r = 0;
                }

                if (c.b > 1)
                {
                    c.b = 1;
                }

                if (c.b < 0)
                {
                    c.b = 0;
                }

                if (c.g > 1)
                {
                    c.g = 1;
                }

                if (c.g < 0)
                {
                    c.g = 0;
                }

                inTex.SetPixel(x, y, c);
            }
        }

        inTex.Apply();

        return inTex;
    }

    public Texture2D Execute(Texture2D inTex)
    {
        return Execute(inTex, r, g, b);
    }
}
