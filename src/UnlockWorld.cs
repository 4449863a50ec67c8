/*
 * Lets the player buy seven worlds with saved coins. Start hides every world's play Image and Text
 * and loads the coin balance. Each unlock method compares the balance with that world's price. On
 * success it saves a "<Name>World" flag of 1 and the reduced balance, hides that world's canvas
 * object and shows its play Image and Text. On failure it saves the world's name under
 * "WorldNoCoin" and loads build index 6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UnlockWorld : MonoBehaviour
{

    /// <summary>
    /// Cached coin balance. Start loads it from the "Coin" key, replacing any Inspector value, and
    /// each purchase writes it back to that key.
    /// </summary>
    public int totalCoin;

    /// <summary>
    /// Each world uses the same four fields: an object hidden on purchase, a coin price, and an
    /// Image and a Text kept disabled until the world is bought.
    /// </summary>
    public GameObject CanvasDisappearWater;
    public int priceWater;
    public Image playWater;
    public Text PlayWater;

    public GameObject CanvasDisappearMars;
    public int priceMars;
    public Image playMars;
    public Text PLayMars;

    public GameObject CanvasDisappearMoon;
    public int priceMoon;
    public Image playMoon;
    public Text PlayMoon;

    public GameObject CanvasDisappearVenus;
    public int priceVenus;
    public Image playVenus;
    public Text PlayVenus;

    public GameObject CanvasDisappearMagma;
    public int priceMagma;
    public Image playMagma;
    public Text PlayMagma;

    /// <summary>
    /// For this world the Image is the capitalised field and the Text the lower-case one, the
    /// reverse of the other worlds.
    /// </summary>
    public GameObject CanvasDissapearBlink;
    public int priceBlink;
    public Image PlayBlink;
    public Text playBlink;

    public GameObject CanvasDisappearGold;
    public int priceGold;
    public Image playGold;
    public Text PlayGold;

    /// <summary>
    /// GetInt returns 0 when "Coin" has never been saved, so a fresh install starts with no coins.
    /// </summary>
    void Start()
    {
        playGold.enabled = false;
        PlayGold.enabled = false;
        playMagma.enabled = false;
        PlayMagma.enabled = false;
        playVenus.enabled = false;
        PlayVenus.enabled = false;
        playMoon.enabled = false;
        PlayMoon.enabled = false;
        playMars.enabled = false;
        PLayMars.enabled = false;
        PlayWater.enabled = false;
        playWater.enabled = false;
        PlayBlink.enabled = false;
        playBlink.enabled = false;

        totalCoin = PlayerPrefs.GetInt("Coin");

        
    }

    public void UnlockWater()
    {
        // Uses >=, so a price equal to the balance succeeds. With 300 coins and priceWater 300 the
        // balance becomes 0; with 500 coins it becomes 200.
        if (totalCoin >= priceWater)
        {
            
            // Every unlock method sets a flag key of the form "<Name>World" to 1.
            PlayerPrefs.SetInt("WaterWorld", 1);
            totalCoin = totalCoin - priceWater;
            // Saves the reduced balance at once, so the cached field and the stored value agree.
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDisappearWater.SetActive(false);
            playWater.enabled = true;
            PlayWater.enabled = true;
        }
        else
        {
            // Stores the refused world's name before switching scenes, so the value is already in
            // PlayerPrefs when build index 6 loads.
            PlayerPrefs.SetString("WorldNoCoin", "Water");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
        
    }

    /// <summary>
    /// Uses the same steps as UnlockWater, with the Mars fields and keys.
    /// </summary>
    public void unlockMars()
    {
        if (totalCoin >= priceMars)
        {
           
            PlayerPrefs.SetInt("MarsWorld", 1);
            totalCoin = totalCoin - priceMars;
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDisappearMars.SetActive(false);
            playMars.enabled = true;
            PLayMars.enabled = true;
        }
        else
        {
            PlayerPrefs.SetString("WorldNoCoin", "Mars");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
    }

    public void unlockMoon()
    {
        if (totalCoin >= priceMoon)
        {
            
            PlayerPrefs.SetInt("MoonWorld", 1);
            totalCoin = totalCoin - priceMoon;
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDisappearMoon.SetActive(false);
            playMoon.enabled = true;
            PlayMoon.enabled = true;
        }
        else
        {
            PlayerPrefs.SetString("WorldNoCoin", "Moon");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
    }

    public void unlockVenus()
    {
        if (totalCoin >= priceVenus)
        {
            
            PlayerPrefs.SetInt("VenusWorld", 1);
            totalCoin = totalCoin - priceVenus;
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDisappearVenus.SetActive(false);
            playVenus.enabled = true;
            PlayVenus.enabled = true;
        }
        else
        {
            PlayerPrefs.SetString("WorldNoCoin", "Venus");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
    }
    /// <summary>
    /// Uses the same steps as UnlockWater. Only the Image and Text field names have swapped case.
    /// </summary>
    public void unlockBlink()
    {
        if (totalCoin >= priceBlink)
        {
          
            PlayerPrefs.SetInt("BlinkWorld", 1);
            totalCoin = totalCoin - priceBlink;
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDissapearBlink.SetActive(false);
            PlayBlink.enabled = true;
            playBlink.enabled = true;
        }
        else
        {
            PlayerPrefs.SetString("WorldNoCoin", "Blink");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
    }
    public void unlockMagma()
    {
        if (totalCoin >= priceMagma)
        {
            
            PlayerPrefs.SetInt("MagmaWorld", 1);
            totalCoin = totalCoin - priceMagma;
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDisappearMagma.SetActive(false);
            playMagma.enabled = true;
            PlayMagma.enabled = true;
        }
        else
        {
            PlayerPrefs.SetString("WorldNoCoin", "Magma");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
    }
    public void unlockGold()
    {
        if (totalCoin >= priceGold)
        {
           
            PlayerPrefs.SetInt("GoldWorld", 1);
            totalCoin = totalCoin - priceGold;
            PlayerPrefs.SetInt("Coin", totalCoin);
            CanvasDisappearGold.SetActive(false);
            playGold.enabled = true;
            PlayGold.enabled = true;
        }
        else
        {
            PlayerPrefs.SetString("WorldNoCoin", "Gold");
            Application.LoadLevel(6);
            Debug.Log("LOck");
        }
    }
}
