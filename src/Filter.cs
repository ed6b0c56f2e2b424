/*
 * A picture filter: changes the texture's pixels and returns the texture.
 */
using UnityEngine;

public interface Filter
{
    Texture2D Execute(Texture2D inTex);
}
