/*
 * Subclass of TPSprite that adds no members.
 */
using UnityEngine;

public class TPSpriteEx : TPSprite
{
}
