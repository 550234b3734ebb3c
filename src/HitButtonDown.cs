/*
 * Starts the player's hit while the on-screen hit button is held and stops it on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HitButtonDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public PlayerHit playerHit;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnPointerDown(PointerEventData eventData)
    {
        playerHit.StartHit();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        playerHit.StopHit();
    }
}
