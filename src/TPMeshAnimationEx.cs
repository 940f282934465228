/*
 * Subclass of TPMeshAnimation that adds no members.
 */
using UnityEngine;

public class TPMeshAnimationEx : TPMeshAnimation
{
}
