/*
 * Runs a timed shield: CallAtmosphere turns on the image and collider, resets the timer and sets
 * the stored SimpleShield flag back to 0. Update shows the shield button only while that flag is
 * 1. It adds time while the image is on and turns both image and collider off once more than 20
 * seconds have passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AtmospehreScript : MonoBehaviour {

    public GameObject AtmosphereCollider;
    Color color;
    public Image Atmosphere;
    public GameObject atmosphereButton;
    public int state;
    int timeToStay = 20;
    /// <summary>
    /// Seconds elapsed since the last CallAtmosphere; it only grows while the image is enabled.
    /// </summary>
    float TempoRestante;

    void Start()
    {
        color = Atmosphere.color;
        AtmosphereCollider.SetActive(false);
        Atmosphere.enabled = false;
    }

    void Update()
    {
        state = PlayerPrefs.GetInt("SimpleShield");
        if(state == 0)
        {
            atmosphereButton.SetActive(false);
        }
        if (state == 1)
        {
            atmosphereButton.SetActive(true);
        }

        if(Atmosphere.enabled)
        {
            TempoRestante += Time.deltaTime;
        }
        if(TempoRestante > timeToStay)
        {
            AtmosphereCollider.SetActive(false);
            Atmosphere.enabled = false;
        }
        // This stays true on every frame once under 3 seconds remain, so a Pisca coroutine is
        // started on each of those frames.
        if((timeToStay - TempoRestante) < 3)
        {
            StartCoroutine(Pisca());
        }
    }

    public void CallAtmosphere()
    {
        TempoRestante = 0;
        Atmosphere.enabled = true;
        AtmosphereCollider.SetActive(true);
        PlayerPrefs.SetInt("SimpleShield", 0);
    }

    /// <summary>
    /// Blinks by toggling alpha every 0.7 seconds and exits as soon as the image is disabled.
    /// </summary>
    IEnumerator Pisca()
    {
        while (Atmosphere.enabled)
        {
            color.a = 0f;
            Atmosphere.color = color;
            yield return new WaitForSeconds(0.7f);

            color.a = 255f;
            Atmosphere.color = color;
            yield return new WaitForSeconds(0.7f);
        }
    }

}
