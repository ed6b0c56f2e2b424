/*
 * The garments worn together; type says which of the item slots are in use.
 */
[System.Serializable]
public class Outfit
{
    public OutfitType type;
    public DressUpItem dress, pants, skirt, shirt, shoes;

    public Outfit()
    {
    }

    public Outfit(OutfitType type)
    {
        this.type = type;
    }
}
