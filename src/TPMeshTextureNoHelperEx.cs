/*
 * TPMeshTexture subclass that adds nothing and requires no TPHelper.
 */
using UnityEngine;

public class TPMeshTextureNoHelperEx : TPMeshTexture
{
}
