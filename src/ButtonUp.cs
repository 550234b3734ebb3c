/*
 * Turns presses on the on-screen left and right buttons into player movement, choosing the
 * direction from the GameObject's name, and stops on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public PlayerMove pm;

    // Use this for initialization
    void Awake () {

    }
	
	// Update is called once per frame
	void Update () {

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Any other name sends nothing on press, yet release still sends Move(0).
        if (gameObject.name == "ButtonLeft")
        {
            pm.Move(-1);
        }
        else if(gameObject.name == "ButtonRight")
        {

            pm.Move(1);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        pm.Move(0);
    }
}
