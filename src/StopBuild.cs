/*
 * Switches off the given PlayerBuild whenever this object is disabled.
 */
using UnityEngine;

public class StopBuild : MonoBehaviour {
    public PlayerBuild pb;
	// Use this for initialization
	void Start () {
		
	}
    private void OnDisable()
    {
        if (pb != null)
        {
            pb.enabled = false;
        }
    }

}
