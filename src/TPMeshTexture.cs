/*
 * Mesh component that shows the atlas entry named by texture, found through getTexture and passed
 * to showFrame. It applies on Awake and, since it also runs in edit mode, from Update while not
 * playing and sharedMesh is null.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TPMeshTexture : BaseTPConmponents
{
    public string texture = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        this.applayUV();
    }

    protected virtual void Update()
    {
        if( !Application.isPlaying && sharedMesh == null ) {
            this.applayUV();
        }
    }

    public virtual void applayUV()
    {
        TPAtlasTexture tex = this.getTexture( this.texture );
        this.showFrame( tex );
    }

    public void UpdateView()
    {
        this.applayUV();
    }
}
