/*
 * TPSpriteTexture subclass carrying one TPFlags value.
 */
using UnityEngine;

public class TPSpriteTextureEx : TPSpriteTexture
{
    public TPFlags flags;
}
