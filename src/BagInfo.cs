/*
 * Shows the selected bag item's picture and description in the info panel, or hides them; Bag
 * calls these on selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagInfo : MonoBehaviour
{
    public Bag bag;
    public Image imageInfo;
    public Text textInfo;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetItemInfo(Sprite spr, string text)
    {
        imageInfo.sprite = spr;
        imageInfo.color = new Color(1, 1, 1, 1);
        textInfo.text = text;
    }
    public void RemoveInfo()
    {
        // Hides the picture by setting its alpha to zero rather than disabling it.
        imageInfo.color = new Color(1, 1, 1, 0f);
        textInfo.text = string.Empty;
    }
}
