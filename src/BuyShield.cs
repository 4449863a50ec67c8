/*
 * Runs the shield shop. Update copies the stored Coin value into Coins and its label on every
 * frame, and the buy buttons compare that value against each price before changing PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyShield : MonoBehaviour {

    public Text TextCoins;
    public int Coins;
    public int SimpleShieldPrice;
    public int AdvancedShieldPrice;
    public Image NoCoins;
    public Text noCoinsTxt;
    public Image BgAttention;
    public Text TxtAttention;

    void Start()
    {
        BgAttention.enabled = false;
        TxtAttention.enabled = false;
        noCoinsTxt.enabled = false;
        NoCoins.enabled = false;
    }

    void Update()
    {
        Coins = PlayerPrefs.GetInt("Coin");
        TextCoins.text = "" + Coins;
    }

    /// <summary>
    /// The three checks are independent. With too few coins, only the warning shows. With enough
    /// coins and SimpleShield already 1, the attention panel shows. With enough coins and
    /// SimpleShield 0, the shield is granted and paid for: 10 coins at price 4 leaves 6.
    /// </summary>
    public void BuyShieldBtn()
    {
        if(Coins < SimpleShieldPrice)
        {
            noCoinsTxt.enabled = true;
            NoCoins.enabled = true;
        }
        if(PlayerPrefs.GetInt("SimpleShield") == 1 && Coins >= SimpleShieldPrice)
        {
            BgAttention.enabled = true;
            TxtAttention.enabled = true;
        }
        if(PlayerPrefs.GetInt("SimpleShield") == 0 && Coins >= SimpleShieldPrice)
        {
            PlayerPrefs.SetInt("SimpleShield", 1);
            PlayerPrefs.SetInt("Coin", Coins - SimpleShieldPrice);
        }
    }

    public void BuyAdvancedShieldBtn()
    {
        // Grants and charges whenever Coins covers the price, whatever the current AdvancedShield
        // value is.
        if(Coins >= AdvancedShieldPrice)
        {
            PlayerPrefs.SetInt("AdvancedShield", 1);
            PlayerPrefs.SetInt("Coin", Coins - AdvancedShieldPrice);
        }
    }
}
