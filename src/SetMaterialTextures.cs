using UnityEngine;

public class SetMaterialTextures : MonoBehaviour
{
    public Material[] materials;
    public Texture[] textures;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].mainTexture = textures[i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
