/*
 * Button and slider handlers for a menu: scene loads, opening a URL, saving volume, granting coins
 * or a shield, and hiding popups. Start restores normal time and puts the saved volume back on the
 * slider.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeScene : MonoBehaviour {

    public Slider slider;
    public float volume;
    public Image coinBg;
    public Text CoinTxt;
    public Image BgAttention;
    public Text TxtAttention;

	void Start () {
        Debug.Log(Application.loadedLevel);
        // Restores normal speed in case an earlier scene left Time.timeScale at another value.
        Time.timeScale = 1;
        slider.value = PlayerPrefs.GetFloat("Volume");
    }

    public void GoURL (string WebSite) {
        Application.OpenURL(WebSite);
    }

    public void GoToScene(int Scenenumber)
    {
            Application.LoadLevel(Scenenumber);   
    }

    //Slider manager
    public void Volume()
    {
        volume = slider.value;
        PlayerPrefs.SetFloat("Volume", volume);
    }

    public void GiveCoins()
    {
        // Adds a fixed 38 to the stored coin total.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + 38);
    }

    public void Disappear()
    {
        BgAttention.enabled = false;
        TxtAttention.enabled = false;
        coinBg.enabled = false;
        CoinTxt.enabled = false;
    }

    public void GiveShield()
    {
        PlayerPrefs.SetInt("SimpleShield", 1);
    }

    public void GoBack()
    {
        // Level is set to 1 by ChoosePlanet and to 2 by MainMenu, so this loads scene 3 or scene
        // 0; any other value loads nothing.
        if(PlayerPrefs.GetInt("Level") == 1)
        {
            Application.LoadLevel(3);
        }

        if(PlayerPrefs.GetInt("Level") == 2)
        {
            Application.LoadLevel(0);
        }
    }
}
