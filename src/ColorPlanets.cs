/*
 * On every frame, reads each planet's unlock flag from PlayerPrefs and tints that planet's
 * materials. A flag of 0 darkens them to AlmostBlack and a flag of 1 restores their unlocked
 * colours. Any other value leaves the current colours as they are, so the planets follow purchases
 * made while this scene is open.
 */
using UnityEngine;

public class ColorPlanets : MonoBehaviour {

    public Renderer GoldRend;
    public Renderer MarsRend;
    public Renderer MoonRend;
    public Renderer waterWorldRend;
    public Renderer VenusRend;
    public Renderer BlinkRend1;
    public Renderer BlinkRend2;
    public Renderer MagmaRend;
    public Color[] BlinkBlue;
    public Color[] WaterColor;
    public Color moonColor;
    int BlinkWorldNumber;
    public Color AlmostBlack;

	void Update () {
        //Gold
            if (PlayerPrefs.GetInt("GoldWorld") == 0)
            {
                // Gold tints two material slots, so GoldRend needs at least two materials.
                GoldRend.materials[0].color = AlmostBlack;
                GoldRend.materials[1].color = AlmostBlack;
            }
            if (PlayerPrefs.GetInt("GoldWorld") == 1)
            {
                GoldRend.materials[0].color = Color.white;
                GoldRend.materials[1].color = Color.white;
            }

        //Magma
            if (PlayerPrefs.GetInt("MagmaWorld") == 0)
            {
                MagmaRend.material.color = AlmostBlack;
            }
            if (PlayerPrefs.GetInt("MagmaWorld") == 1)
            {
                MagmaRend.material.color = Color.white;
            }
        //Venus
            if (PlayerPrefs.GetInt("VenusWorld") == 0)
            {
                VenusRend.material.color = AlmostBlack;
            }
            if (PlayerPrefs.GetInt("VenusWorld") == 1)
            {
                VenusRend.material.color = Color.white;
            }

        if (PlayerPrefs.GetInt("MoonWorld") == 0)
        {
            MoonRend.material.color = AlmostBlack;
        }
        if (PlayerPrefs.GetInt("MoonWorld") == 1)
        {
            // Moon uses moonColor when unlocked, where most other planets go back to white.
            MoonRend.material.color = moonColor;
        }

            if (PlayerPrefs.GetInt("MarsWorld") == 0)
            {
                MarsRend.material.color = AlmostBlack;
            }
            if (PlayerPrefs.GetInt("MarsWorld") == 1)
            {
                MarsRend.material.color = Color.white;
            }
        //BlinkWorld
            BlinkWorldNumber = PlayerPrefs.GetInt("BlinkWorld");
            if (BlinkWorldNumber == 0)
            {
                BlinkRend1.material.color = AlmostBlack;
                // Locked darkens every BlinkRend2 material, but unlocked recolours only slots 0
                // and 1. BlinkRend2 therefore needs two materials and BlinkBlue two colours.
                for (int i = 0; i < BlinkRend2.materials.Length; i++)
                {
                    BlinkRend2.materials[i].color = AlmostBlack;
                }
            }
            if (BlinkWorldNumber == 1)
            {
                BlinkRend1.material.color = Color.white;
                BlinkRend2.materials[0].color = BlinkBlue[0];
                BlinkRend2.materials[1].color = BlinkBlue[1];
            }
        //Water World
            if (PlayerPrefs.GetInt("WaterWorld") == 0)
            {
                for (int i = 0; i < waterWorldRend.materials.Length; i++)
                {
                    waterWorldRend.materials[i].color = AlmostBlack;
                }
            }
            if (PlayerPrefs.GetInt("WaterWorld") == 1)
            {
                for (int i = 0; i < waterWorldRend.materials.Length; i++)
                {
                    // WaterColor is indexed by material slot, so it needs at least as many entries
                    // as waterWorldRend has materials.
                    waterWorldRend.materials[i].color = WaterColor[i];
                }
            }
    }
}
