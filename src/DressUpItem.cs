/*
 * Serializable data for one dress-up item: mesh index, icon, material, lock state and coin cost.
 */
using UnityEngine;

[System.Serializable]
public class DressUpItem
{
    public int indexOfMesh;
    public bool isDefault;
    public Sprite icon;
    public Material material;
    public bool Locked;
    public LockType lockType;
    public int coins;
}
