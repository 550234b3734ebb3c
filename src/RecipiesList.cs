/*
 * The recipes on offer in the craft panel. AddRecipie lists a recipe and shows its entry;
 * SetActiveItem marks each entry makeable or not by the player's resources. Craft takes the cost
 * and puts the item into the bag, or hands the torch recipe to PlayerTorch and takes it off the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecipiesList : MonoBehaviour
{
    public Bag bag;
    public PlayerTorch playerTorch;
    private List<Recipie> recipies = new List<Recipie>();

    private Color lockColor = new Color(1, .4f, .4f);
    private Color unlockColor = new Color(1, 1, 1);

    public void AddRecipie(Recipie rec)
    {
        if (!recipies.Contains(rec))
        {
            recipies.Add(rec);
        }
        rec.gameObject.SetActive(true);
    }

    public void SetActiveItem()
    {
        foreach (Recipie rec in recipies)
        {
            rec.GetComponent<Image>().color = IsCanCraft(rec) ? unlockColor : lockColor;
        }
    }

    private bool IsCanCraft(Recipie rec)
    {
        for (int i = 0; i < rec.cost.Length; i++)
        {
            if (PlayerState.GetResourse(i) < rec.cost[i])
                return false;
        }
        return rec.item == null || !bag.IsFull();
    }

    public void Craft(Recipie rec)
    {
        if (!recipies.Contains(rec) || !IsCanCraft(rec))
            return;

        for (int i = 0; i < rec.cost.Length; i++)
        {
            PlayerState.AddResourse(i, -rec.cost[i]);
        }

        if (rec == playerTorch.torchRec)
        {
            playerTorch.SetTorchRec(rec);
            recipies.Remove(rec);
            rec.gameObject.SetActive(false);
        }
        else
        {
            bag.AddToBag(rec.item);
        }
        SetActiveItem();
    }
}
