/*
 * Sits on the collecting object. Trigger contact with an Enemie-tagged object adds to the meteor
 * count, spawns an explosion at this object and destroys the other object. Contact with a
 * Coin-tagged object adds a coin, plays a sound and destroys the coin. The coin total and the high
 * score persist in PlayerPrefs, and a coroutine refreshes the labels every half second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HitDestroy : MonoBehaviour {

    public AudioSource CoinSound;
    public Text NumberAsteroids;
    public int numberAst;
    public GameObject explosion;
    public Text Score;
    public int score;
    public Text ScoreGO;
    public int TotalCoin;
    public Text MeteorsGO;
    public int highScore = 0;

    void Start()
    {
        if (PlayerPrefs.HasKey("HighScore"))
        {
            highScore = PlayerPrefs.GetInt("HighScore");
        }
        // Starting from the stored total means coins gathered here add to the saved total instead
        // of replacing it.
        TotalCoin = PlayerPrefs.GetInt("Coin");
        StartCoroutine(ScoreAdd());
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemie")
        {
            AddMeteors();
            Instantiate(explosion, this.transform.position, this.transform.rotation);
            Destroy(other.gameObject);
        }
        if(other.tag == "Coin")
        {
            AddScore();
            CoinSound.Play();
            Destroy(other.gameObject);
        }
    }

    void AddScore()
    {
        score = score + 1;
        // score counts coins picked up in this run only, while TotalCoin is the saved total across
        // runs.
        TotalCoin += 1;
        PlayerPrefs.SetInt("Coin", TotalCoin);
        Score.text = "" + score;
    }

    public void AddMeteors()
    {
        numberAst = numberAst + 1;
        
        // The high score is written the moment this run passes it, not at the end of the run.
        if (numberAst > highScore)
        {
            highScore = numberAst;
            PlayerPrefs.SetInt("HighScore", highScore);
        }
    }

    IEnumerator ScoreAdd()
    {
        while (true)
        {
            yield return new WaitForSeconds(.5f);
            MeteorsGO.text = "" + highScore;
            NumberAsteroids.text = "" + numberAst;
            ScoreGO.text = "" + TotalCoin;
            // The total is reloaded after the label is written, so changes made elsewhere (such as
            // ad rewards) show on the next tick.
            TotalCoin = PlayerPrefs.GetInt("Coin");
        }
    }

}
