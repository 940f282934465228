// Stand-in for the TexturePacker importer plug-in's base types. There is no atlas and nothing is
// drawn: every frame name is a frame, and showing one puts a mesh named after it on the object, so
// a screen can tell what is shown. This is the free edition of the plug-in.
using UnityEngine;

public class TPAtlasTexture
{
    public string name;
}

public static class TPVars
{
    public static bool isFreeVersion = true;
}

public class BaseTPConmponents : MonoBehaviour
{
    protected Mesh originalMesh;

    protected virtual void Awake()
    {
    }

    // The first mesh on the object, kept.
    public virtual Mesh original
    {
        get
        {
            if( originalMesh == null ) {
                originalMesh = sharedMesh;
            }
            return originalMesh;
        }
    }

    public virtual Mesh sharedMesh
    {
        get { return GetComponent<MeshFilter>().sharedMesh; }
        set { GetComponent<MeshFilter>().sharedMesh = value; }
    }

    // The atlas frame of that name; none for an empty name.
    public TPAtlasTexture getTexture(string name)
    {
        return string.IsNullOrEmpty(name) ? null : new TPAtlasTexture { name = name };
    }

    // Puts a copy of the original mesh, named after the frame, on the object; no frame changes
    // nothing.
    public void showFrame(TPAtlasTexture frame)
    {
        if( frame == null ) {
            return;
        }
        originalMesh = original;
        sharedMesh = new Mesh { name = frame.name };
    }
}

public class TPHelper : MonoBehaviour
{
}

public class TPMeshAnimation : MonoBehaviour
{
}

public class TPMeshSpriteAnimation : MonoBehaviour
{
}

public class TPSpriteAnimation : MonoBehaviour
{
}

public class TPSprite : MonoBehaviour
{
}

public class TPSpriteTexture : MonoBehaviour
{
}

public class TPStaticSprite : MonoBehaviour
{
}
