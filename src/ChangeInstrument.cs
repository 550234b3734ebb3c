/*
 * Swaps the held tool's look: ids 0 to 2 put the matching entry of instrumentMaterials on the
 * first child MeshRenderer found, id 3 calls SetActiveTorch on the Torch object, and any other id
 * changes nothing.
 */
using UnityEngine;

public class ChangeInstrument : MonoBehaviour
{
    public Material[] instrumentMaterials;
    MeshRenderer meshR;
    public GameObject Torch;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once here, so Change needs Start to have run first.
        meshR = GetComponentInChildren<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Change(int instrId)
    {
        switch (instrId)
        {
            case 0:
                meshR.material = instrumentMaterials[0];
                break;
            case 1:
                meshR.material = instrumentMaterials[1];
                break;
            case 2:
                meshR.material = instrumentMaterials[2];
                break;
            case 3:
                Torch.GetComponent<PlayerTorch>().SetActiveTorch();
                break;
        }

    }

}
