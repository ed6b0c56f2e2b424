/*
 * State handed from one scene to the next: the outfits, the chosen hair, how many slots are worn
 * (the contest's score), the photo of the girl and the chosen photo location.
 */
using UnityEngine;

public static class GlobalVariables
{
    public static Outfit currentOutfit = new Outfit();
    public static Outfit stylistOutfit;
    public static DressUpItem chosenHair;
    public static int itemsUsed;
    public static Texture girlTex;
    public static Sprite shootingLocation;
}
