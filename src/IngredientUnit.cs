/// <summary>
/// The unit of a TPFlags amount.
/// </summary>
public enum IngredientUnit
{
}
