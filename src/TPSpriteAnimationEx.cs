/*
 * Subclass of TPSpriteAnimation that adds no members.
 */
using UnityEngine;

public class TPSpriteAnimationEx : TPSpriteAnimation
{
}
