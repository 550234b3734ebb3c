using UnityEngine;

[ExecuteInEditMode]
public class SetTextureFromSprite : MonoBehaviour {
    public Sprite sprite;
    MeshRenderer rend;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (rend == null)
        {
            rend = GetComponent<MeshRenderer>();
        }
        rend.sharedMaterial.mainTexture = sprite.texture;
	}
}
