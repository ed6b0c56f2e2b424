/*
 * An asset, created from the Create menu, that holds the list of location background sprites.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ShootingLocationsData", menuName = "Create")]
public class ShootingLocationsData : ScriptableObject
{
    public List<Sprite> locationBGs;
}
