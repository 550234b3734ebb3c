/*
 * Times a torch. SetTorchRec gives the player a torch with a 90-second lifetime and shows its
 * button. FixedUpdate burns the torch down while the object is active and updates the slider. At
 * expiry the button is hidden, the torch recipe goes back to recList, instrument 3 is selected,
 * and the object deactivates. Save and Load keep the active, owned and remaining-time values in
 * PlayerPrefs under keys prefixed by the scene's build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerTorch : MonoBehaviour {
    public bool isTorchHave;
    public GameObject TorchButton;
    public Recipie torchRec;
    public RecipiesList recList;
    public ChangeInstrument ci;
    public Slider lifeTimeSlider;
    public bool isTorchActive;
    float lifeTime = 90;
    /// <summary>
    /// Starts at 3 seconds until SetTorchRec or Load sets it.
    /// </summary>
    float curLifeTime = 3;
    // Use this for initialization
    void Start () {
 
	}

    void OnEnable()
    {
        
    }
	
	void FixedUpdate ()
    {
        if (gameObject.activeInHierarchy)
        {
            curLifeTime -= Time.fixedDeltaTime;
            // The slider shows the remaining fraction: 45 of 90 seconds gives 0.5.
            lifeTimeSlider.value = curLifeTime / lifeTime;
            if (curLifeTime < 0)
            {
                isTorchHave = false;
                TorchButton.SetActive(false);
                recList.AddRecipie(torchRec);
                // The outline is toggled rather than set, so its state after expiry depends on its
                // state before.
                TorchButton.GetComponent<Outline>().enabled = !TorchButton.GetComponent<Outline>().enabled;
                ci.Change(3);
                gameObject.SetActive(false);
            }
        }
    }

    public void SetTorchRec(Recipie rec)
    {
        torchRec = rec;
        isTorchHave = true;
        TorchButton.SetActive(true);
        curLifeTime = lifeTime;
        lifeTimeSlider.value = 1;
    }

    public void SetActiveTorch()
    {
        isTorchActive = !isTorchActive;
        gameObject.SetActive(isTorchActive);
    }

    public void Save()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        string key = sceneIndex.ToString();
        PlayerPrefs.SetInt(key + "IsTorchActive", isTorchActive == true ? 1 : 0);
        PlayerPrefs.SetInt(key + "IsTorchHave", isTorchHave == true ? 1 : 0);
        PlayerPrefs.SetFloat(key + "CurTorchLifeTime", curLifeTime);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        string key = sceneIndex.ToString();
        // Missing keys read as 0, so a scene that was never saved loads the torch as inactive, not
        // owned, with 0 seconds left.
        isTorchActive = PlayerPrefs.GetInt(key + "IsTorchActive") == 1;
        isTorchHave = PlayerPrefs.GetInt(key + "IsTorchHave") == 1;
        gameObject.SetActive(isTorchActive);
        TorchButton.SetActive(isTorchHave);
        TorchButton.GetComponent<Outline>().enabled = isTorchActive;
        curLifeTime = PlayerPrefs.GetFloat(key + "CurTorchLifeTime");
        lifeTimeSlider.value = curLifeTime / lifeTime;
    }
}
