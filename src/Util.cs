/*
 * Static helpers for GameObjects: setting a renderer's alpha, finding a descendant by name and
 * destroying direct children.
 */
using UnityEngine;

public class Util
{
    public static void SetAlpha(GameObject go, float alpha)
    {
        // renderer.material gives this object its own material instance, so only this object
        // changes.
        Color color = go.renderer.material.color;
        color.a = alpha;
        go.renderer.material.color = color;
    }

    public static void SetSharedAlpha(GameObject go, float alpha)
    {
        // Changes the shared material, so every renderer that uses it gets the new alpha.
        Color color = go.renderer.sharedMaterial.color;
        color.a = alpha;
        go.renderer.sharedMaterial.color = color;
    }

    public static GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        // Searches the object itself and its active descendants, returning the first name match or
        // null.
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>();
        foreach( Transform t in ts ) {
            if( t.gameObject.name == withName ) {
                return t.gameObject;
            }
        }
        return null;
    }

    public static void destroyChildren(Transform parent)
    {
        // Enumerating a Transform yields only direct children; Destroy is deferred, so the loop is
        // not disturbed.
        foreach( Transform ch in parent ) {
            Object.Destroy( ch.gameObject );
        }
    }
}
