/*
 * Which garments an outfit is made of; StylistManager picks one by casting 0 to 2.
 */
public enum OutfitType
{
    Dress,
    PantsAndShirt,
    SkirtAndShirt
}
