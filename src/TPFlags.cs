/*
 * Serializable data holding a name, an amount and an IngredientUnit.
 */
using System;
using UnityEngine;

[Serializable]
public class TPFlags
{
    public string name;
    public int amount;
    public IngredientUnit unit;
}
