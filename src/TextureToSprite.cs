/*
 * Holds a single public Sprite reference, assignable in the Unity inspector.
 */
using UnityEngine;

public class TextureToSprite : MonoBehaviour
{
    public Sprite sprite;
}
