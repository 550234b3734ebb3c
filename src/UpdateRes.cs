/*
 * Every frame passes tree and rock counts to Bag.AddToBagRes and shows the player's experience as
 * "XP:" text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateRes : MonoBehaviour
{
    public Bag bag;
    public Text text;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        bag.AddToBagRes(0, PlayerState.GetTree());
        bag.AddToBagRes(1, PlayerState.GetRock());

        text.text = "XP:" + PlayerState.GetExp();
    }
}
