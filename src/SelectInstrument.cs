/*
 * Highlights the chosen tool button and passes its index to ChangeInstrument. Buttons other than
 * index 3 act as a radio group and also store the choice in PlayerState, while button 3 toggles
 * its own outline alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectInstrument : MonoBehaviour {
    public Button[] buttons;
    public ChangeInstrument ci;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Select(int k)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // When k is 3, every other button is skipped, so the radio highlight stays as it was.
            if (i != 3 && k != 3)
            {
                buttons[i].GetComponent<Outline>().enabled = false;
                if (i == k)
                {
                    buttons[i].GetComponent<Outline>().enabled = true;
                    PlayerState.SetInstrument(k);
                    ci.Change(i);
                }
            }else
            {
                if (i == k)
                {
                    buttons[i].GetComponent<Outline>().enabled = !buttons[i].GetComponent<Outline>().enabled;
                    ci.Change(i);
                }
            }
        }
    }
}
