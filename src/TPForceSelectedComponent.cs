/*
 * Component whose only field, IsForceSelected, defaults to true.
 */
using UnityEngine;

public class TPForceSelectedComponent : MonoBehaviour
{
	public bool IsForceSelected = true;
}
