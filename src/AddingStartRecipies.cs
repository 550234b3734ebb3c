using UnityEngine;

public class AddingStartRecipies : MonoBehaviour
{
    public RecipiesList recList;
    /// <summary>
    /// The recipes the level starts with.
    /// </summary>
    public Recipie[] recipies;

    void Awake()
    {
        foreach (Recipie rec in recipies)
        {
            recList.AddRecipie(rec);
        }
    }
}
