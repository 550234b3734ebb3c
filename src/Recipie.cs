using UnityEngine;

public class Recipie : MonoBehaviour
{
    /// <summary>
    /// How many of each resource the recipe takes, by resource id: 0 wood, 1 rock, 2 abstract,
    /// 3 coal, 4 iron.
    /// </summary>
    public int[] cost = new int[5];
    /// <summary>
    /// The entry of Bag.Objects it makes; none for the torch.
    /// </summary>
    public GameObject item;
}
