/*
 * Tints a texture sepia in place and returns the same texture: each pixel's RGB is mixed by fixed
 * weights, clamped at 1, and written back with alpha 1 before Apply uploads it.
 */
using UnityEngine;

public class SepiaFilter : Filter
{
    private float tr;
    private float tg;
    private float tb;

    private Color c;

    public Texture2D Execute(Texture2D inTex)
    {
        for (int y = 0; y < inTex.height; y++)
        {
            for (int x = 0; x < inTex.width; x++)
            {
                c = inTex.GetPixel(x, y);
                tr = 0.393f * c.r + 0.769f * c.g + 0.189f * c.b;
                tg = 0.349f * c.r + 0.686f * c.g + 0.168f * c.b;
                tb = 0.272f * c.r + 0.534f * c.g + 0.131f * c.b;
                // Pure white (1,1,1) gives tr 1.351 and tg 1.203, which clamp to 1, and tb 0.937.
                if (tr > 1) tr = 1;
                if (tg > 1) tg = 1;
                if (tb > 1) tb = 1;

                c = new Color(tr, tg, tb);
                inTex.SetPixel(x, y, c);
            }
        }
        inTex.Apply();
        return inTex;
    }
}
