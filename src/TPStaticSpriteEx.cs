/*
 * Subclass of TPStaticSprite that adds no members.
 */
using UnityEngine;

public class TPStaticSpriteEx : TPStaticSprite
{
}
