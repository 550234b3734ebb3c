/*
 * Runs the day/night cycle from accumulated time t, which advances only while Pause reports no
 * pause. Each physics step turns t into a clock angle, rotates the clock image with DOTween, and
 * blends the camera background and ambient light between day and night. A new day updates the
 * counter text, passes the day to BotsSpaun and spawns daily objects. SetTime and GetTime let t be
 * restored and read.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Timer : MonoBehaviour {
    public Image clock;
    private float clockRotation;
    public float t;


    Pause pause;
    private int dayCounter;
    private int curDayCount;
    public Text dayCountText;

    private BotsSpaun bs;
    private EnviropmentSpaun es;
    private float ambiColorDif = .7f;
    private float daySpeed = 3.33f;
    // Use this for initialization
    void Awake () {

        dayCounter = 1;
        curDayCount = 1;


    }
    private void Start()
    {
        pause = GetComponent<Pause>();
        bs = GetComponent<BotsSpaun>();
        es = GetComponent<EnviropmentSpaun>();
    }

    // Update is called once per frame
    void Update () {
		
	}
    private void FixedUpdate()
    {

        if (!pause.GetPause())
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step.
            t += Time.deltaTime;
        }
        // At 3.33 degrees per second a full turn takes about 108 seconds.
        clockRotation = (t * daySpeed) % 360;

        // The +180 shifts day changes by half a turn: day 1 at t = 0, day 2 once t · 3.33 reaches
        // 180, about 54 s.
        dayCounter = (int)((t * daySpeed + 180) / 360) + 1;
        if (dayCounter> curDayCount)
        {
            RefreshDayText();
            es.SpawnDaylyObjects();
        }
        clock.transform.DORotate(new Vector3(0, 0, clockRotation), 0.01f);
        // The first half-turn darkens the sky from (60, 130, 240) to (15, 30, 30) and ambient
        // light from 1 to 0.3; the second half reverses it.
        if (clockRotation <= 180)
        {
            
            Camera.main.backgroundColor = new Color((60 - clockRotation / 180f * 45) / 255f, (130 - clockRotation / 180f * 100) / 255f, (240 - clockRotation / 180f * 210) / 255f, 1);
            float x = 1f - (clockRotation / 180f) * ambiColorDif;
            RenderSettings.ambientSkyColor = new Color(x, x, x);
        }
        else
        {
            Camera.main.backgroundColor = new Color((15 + (clockRotation - 180) / 180f* 45) / 255f, (30 + (clockRotation - 180) / 180f *100) / 255f, (30 + (clockRotation - 180) / 180f *210) / 255f, 1);
            float x = 1f - ambiColorDif + ((clockRotation - 180) / 180f) * ambiColorDif;
            RenderSettings.ambientSkyColor = new Color(x, x, x);
        }
    }
    private void RefreshDayText()
    {
        dayCounter = (int)((t * daySpeed + 180) / 360) + 1;
        curDayCount = dayCounter;
        dayCountText.text = "DAY:" + curDayCount;
        if (bs != null)
        {
            bs.AddTimeToSpawnBot(-curDayCount);
        }
    }
    public float GetClockRotation()
    {
        return clockRotation;
    }
    public void SetTime(float time)
    {
        t = time;
        // Recomputes the day right away so the text matches the restored time; this also passes
        // the day to BotsSpaun again.
        RefreshDayText();
    }
    public float GetTime()
    {
        return t;
    }
}
