/*
 * TPMeshTexture variant that reads and writes the mesh of a SkinnedMeshRenderer on the same
 * object, and whose applayUV does nothing while TPVars.isFreeVersion is set.
 */
using UnityEngine;

public class TPSkinnedMeshTexture : TPMeshTexture
{
    protected override void Awake()
    {
        // base.Awake calls applayUV, which dispatches to the override below, so the free-version
        // check already holds there.
        base.Awake();
        if( TPVars.isFreeVersion ) {
            Debug.LogWarning( "TPSkinnedMeshTexture is not supported by free version" );
            return;
        }
    }

    public override Mesh original
    {
        get
        {
            // The first mesh found is cached in originalMesh and returned afterwards, even after
            // sharedMesh is replaced.
            if( originalMesh == null ) {
                originalMesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;
            }
            return originalMesh;
        }
    }

    public override Mesh sharedMesh
    {
        get
        {
            return GetComponent<SkinnedMeshRenderer>().sharedMesh;
        }
        set
        {
            GetComponent<SkinnedMeshRenderer>().sharedMesh = value;
        }
    }

    public override void applayUV()
    {
        if( TPVars.isFreeVersion ) {
            return;
        }
        base.applayUV();
    }
}
