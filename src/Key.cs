/*
 * Holds the character a key object stands for; Letters.createKey sets it.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    public char key;
	
}
