/*
 * Every frame copies health, food and water and their starting maxima from PlayerState into three
 * sliders, and writes each as "value/max" in the slider's child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateSlider : MonoBehaviour
{
    public Slider sliderHealth;
    public Slider sliderFood;
    public Slider sliderWater;


    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

        sliderHealth.maxValue = PlayerState.GetStartHealth();
        sliderHealth.value = PlayerState.GetHealth();

        // The text reads back the slider's own value, which Slider keeps within its min and max.
        sliderHealth.GetComponentInChildren<Text>().text = sliderHealth.value + "/" + sliderHealth.maxValue;

        sliderFood.maxValue = PlayerState.GetStartFood();
        sliderFood.value = PlayerState.GetFood();

        sliderFood.GetComponentInChildren<Text>().text = sliderFood.value + "/" + sliderFood.maxValue;

        sliderWater.maxValue = PlayerState.GetStartWater();
        sliderWater.value = PlayerState.GetWater();

        sliderWater.GetComponentInChildren<Text>().text = sliderWater.value + "/" + sliderWater.maxValue;
    }
}
