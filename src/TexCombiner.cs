/*
 * When the scene starts, blends one texture over a region of another, saves the result into the
 * destination texture and writes it out as a PNG. All three textures must be readable for
 * GetPixels to work.
 */
using UnityEngine;

public class TexCombiner : MonoBehaviour
{
    public Texture2D mask;
    public Texture2D textureThatsFitsIn;
    public Texture2D textureToFitIn;

    void Start()
    {
        Color[] pixelsmask = mask.GetPixels(0);
        Color[] pixelsThatFits = textureThatsFitsIn.GetPixels(0);
        Color[] pixelsToFitIn = textureToFitIn.GetPixels(0);

        // The flat index of the mask's first fully transparent pixel, counting rows from the
        // bottom, marks where the pasted area begins in the destination.
        int widthStart = -1;
        for (int i = 0; i < pixelsmask.Length; i++)
        {
            if (pixelsmask[i].a == 0)
            {
                widthStart = i;
                break;
            }
        }
        int index=0;
        for (int height = 0; height < textureThatsFitsIn.height; height++)
        {
            for (int width = 0; width < textureThatsFitsIn.width; width++)
            {
                // Each source row is written at the start offset plus the row number times the
                // destination width, so the rows line up in the wider destination texture.
                Color back = pixelsToFitIn[widthStart + (height * textureToFitIn.width) + width];
                Color front = pixelsThatFits[index];
                float alpha = pixelsThatFits[index].a;
                 // Standard alpha blend using the front pixel's alpha; a back red of 0.2 under a
                 // front red of 1 at alpha 0.5 gives 0.6. The three-argument Color leaves alpha at
                 // 1.
                 Color final = new Color(back.r * (1 - alpha) + front.r * alpha,
                          back.g * (1 - alpha) + front.g * alpha,
                          back.b * (1 - alpha) + front.b * alpha);
                pixelsToFitIn[widthStart + (height * textureToFitIn.width) + width]= final;
                index++;
                
            }
        }

        textureToFitIn.SetPixels(pixelsToFitIn);
        textureToFitIn.Apply();
        // Writes the PNG into the project's data folder and logs where it went.
        System.IO.File.WriteAllBytes(Application.dataPath + "/testKombinovana.png", textureToFitIn.EncodeToPNG());
        Debug.Log(Application.dataPath + "/testKombinovana.png");
    }
}
