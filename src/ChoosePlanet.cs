/*
 * Drives the planet selection screen. Start records Level 1, sets normal time, shows only
 * Worlds[0] and starts polling the coin total. Each planet method activates one Worlds entry and
 * deactivates every other index. Planets other than the normal and desert ones also reveal their
 * play image and text, and hide a canvas, when their stored unlock flag is 1. Gold uses index 8,
 * so Worlds needs at least nine entries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChoosePlanet : MonoBehaviour {

    public GameObject[] Worlds;
    public Text NumberCoins;
    public int coin;

    //Blink
    public Image PlayBlink;
    public Text playBlink;
    public GameObject blinkCanvasDisappear;

    //Water
    public Image playWater;
    public Text PLayWater;
    public GameObject WaterCanvasDiasppear;
    
    //Mars
    public Image playMars;
    public Text PlayMars;
    public GameObject MarsCanvasDisappear;

    //moon
    public Image playMoon;
    public Text PlayMoon;
    public GameObject MoonCanvasDisappear;

    //Venus
    public Image playVenus;
    public Text PlayVenus;
    public GameObject VenusCanvasDisappear;

    //Magma
    public Image playMagma;
    public Text PlayMagma;
    public GameObject MagmaCanvasDisappear;

    //Gold
    public Image playGold;
    public Text PlayGold;
    public GameObject GoldCanvasDisappear;

    void Start () {
        // ChangeScene.GoBack reads this value to return to scene 3.
        PlayerPrefs.SetInt("Level", 1);
        Time.timeScale = 1;
        StartCoroutine(GetCoin());
        for (int i = 1; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        Worlds[0].SetActive(true);
    }

    /// <summary>
    /// Refreshes the coin label every 0.7 seconds for as long as this object lives, so changes made
    /// elsewhere appear here.
    /// </summary>
    IEnumerator GetCoin()
    {
        while (true)
        {
            coin = PlayerPrefs.GetInt("Coin");
            NumberCoins.text = "" + coin;
            yield return new WaitForSeconds(0.7f);
        }
    }

    /// <summary>
    /// Desert uses index 1 and checks no unlock flag.
    /// </summary>
    public void Desert()
    {
        for (int i = 2; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        Worlds[0].SetActive(false);
        Worlds[1].SetActive(true);
    }

    public void Normal()
    {
        Worlds[0].SetActive(true);
        for (int i = 1;i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
    }

    public void Water()
    {
        // If the flag is 0, the play elements keep whatever state they already had; nothing here
        // hides them.
        if(PlayerPrefs.GetInt("WaterWorld") == 1)
        {
            playWater.enabled = true;
            PLayWater.enabled = true;
            WaterCanvasDiasppear.SetActive(false);
        }
        Worlds[2].SetActive(true);
        // The i loop hides every index after 2, and the k loop hides 1 and 0. Each later planet
        // repeats this pattern around its own index.
        for (int i = 3; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }

        for (int k = 1; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern around index 3: indexes 4 and up are hidden forward, and 2 down to 0 are hidden
    /// backward.
    /// </summary>
    public void Mars()
    {
        if (PlayerPrefs.GetInt("MarsWorld") == 1)
        {
            playMars.enabled = true;
            PlayMars.enabled = true;
            MarsCanvasDisappear.SetActive(false);
        }
        Worlds[3].SetActive(true);
        for (int i = 4; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        for (int k = 2; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }

    public void Moon()
    {
        if (PlayerPrefs.GetInt("MoonWorld") == 1)
        {
            playMoon.enabled = true;
            PlayMoon.enabled = true;
            MoonCanvasDisappear.SetActive(false);
        }
        Worlds[4].SetActive(true);
        for (int i = 5; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        for (int k = 3; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }

    public void Venus()
    {
        if (PlayerPrefs.GetInt("VenusWorld") == 1)
        {
            playVenus.enabled = true;
            PlayVenus.enabled = true;
            VenusCanvasDisappear.SetActive(false);
        }
        Worlds[5].SetActive(true);
        for (int i = 6; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        for (int k = 4; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }

    /// <summary>
    /// Here playBlink is the Text and PlayBlink the Image, the reverse of the casing used for the
    /// other planets.
    /// </summary>
    public void Blink()
    {
        if (PlayerPrefs.GetInt("BlinkWorld") == 1)
        {
            playBlink.enabled = true;
            PlayBlink.enabled = true;
            blinkCanvasDisappear.SetActive(false);
        }
        Worlds[6].SetActive(true);
        for (int i = 7; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        for (int k = 5; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }

    public void Magma()
    {
        if (PlayerPrefs.GetInt("MagmaWorld") == 1)
        {
            playMagma.enabled = true;
            PlayMagma.enabled = true;
            MagmaCanvasDisappear.SetActive(false);
        }
        Worlds[7].SetActive(true);
        for (int i = 8; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        for (int k = 6; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }

    /// <summary>
    /// Index 8 is the highest one addressed directly; with exactly nine worlds the forward loop
    /// runs zero times.
    /// </summary>
    public void Gold()
    {
        if (PlayerPrefs.GetInt("GoldWorld") == 1)
        {
            playGold.enabled = true;
            PlayGold.enabled = true;
            GoldCanvasDisappear.SetActive(false);
        }
        Worlds[8].SetActive(true);
        for (int i = 9; i < Worlds.Length; i++)
        {
            Worlds[i].SetActive(false);
        }
        for (int k = 7; k >= 0; k--)
        {
            Worlds[k].SetActive(false);
        }
    }
}
