using UnityEngine;

public class PlayerSounds : MonoBehaviour {

    public AudioClip[] sounds;
    AudioSource audio;

	// Use this for initialization
	void Start ()
    {
        audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void PlaySound(int id)
    {
        if (audio != null)
        {
            audio.clip = sounds[id];
            audio.Play();
        }
    }
}
