/*
 * TPMeshTexture subclass that only requires a TPHelper on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(TPHelper))]
public class TPMeshTextureEx : TPMeshTexture
{
}
