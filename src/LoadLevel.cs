/*
 * StartLoad begins an asynchronous scene load by build index and keeps the operation. Update then
 * copies its progress, from 0 to 1, into the slider each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour
{
    public Slider LoadSlider;
    private AsyncOperation ao;


    void Start()
    {
        
    }


    void Update()
    {
        if (ao != null)
            LoadSlider.value = ao.progress;
    }

    public void StartLoad(int id)
    {
        ao = SceneManager.LoadSceneAsync(id);
    }
}
