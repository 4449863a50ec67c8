/*
 * Tracks hits on the player from objects tagged "Enemie" and turns them into lost lives and a game
 * over. OnTriggerEnter only counts each hit and destroys the object that hit. FixedUpdate reads
 * that count on each physics step, explodes the matching life icon, and starts the death routine
 * once the count reaches the limit for the difficulty stored in PlayerPrefs. Each death routine
 * marks the GameController as dead, swaps the canvases, may show the new-high-score canvas, and
 * starts a coroutine that freezes time shortly after.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class LoseLife : MonoBehaviour
{
    public GameObject CoinToDisappear;

    public bool isDead = false;

    public GameObject life1, life2, life3, life4;

    /// <summary>
    /// Read from PlayerPrefs in Start. A value of 2 raises the hit limit from 3 to 4 and puts the
    /// fourth life icon into play.
    /// </summary>
    int dificuldade;

    /// <summary>
    /// Counts hits taken so far, not lives left. Each of the values 1 to 4 removes one icon.
    /// </summary>
    public int valuellifes;
    public GameObject explosionLifes;
    public Canvas DefautCanvas;
    public Canvas DeadCanvas;
    public GameObject Hazards;
    public GameObject ExplosionAteroids;

    GameController gamecontroller;
    HitDestroy scriptHit;

    public Canvas NewHS;

    [SerializeField]
    private string GameID = "YOUR_GAME_ID";

    void Awake()
    {
        Advertisement.Initialize(GameID, true);

    }
    void Start()
    {


        // Time.timeScale is global and survives scene loads, so this undoes the freeze that Die
        // left from a previous game.
        Time.timeScale = 1;

        NewHS.enabled = false;

        scriptHit = FindObjectOfType<HitDestroy>();

        gamecontroller = FindObjectOfType<GameController>();

        CoinToDisappear.SetActive(true);

        isDead = false;

        dificuldade = PlayerPrefs.GetInt("Dificuldade");

        DeadCanvas.enabled = false;
    }
    void FixedUpdate()
    {

        // The null checks make each icon explode only once, even though the count keeps the same
        // value over many physics steps.
        if (valuellifes == 1 && life1 != null)
        {

            Instantiate(explosionLifes, life1.transform.position, transform.rotation);
            Destroy(life1);
        }

        if (valuellifes == 2 && life2 != null)
        {
            Instantiate(explosionLifes, life2.transform.position, transform.rotation);

            Destroy(life2);
        }

        if (valuellifes == 3 && life3 != null)
        {
            Instantiate(explosionLifes, life3.transform.position, transform.rotation);
            Destroy(life3);
        }

        if (valuellifes == 4 && dificuldade == 2 && life4 != null)
        {
            Instantiate(explosionLifes, life4.transform.position, transform.rotation);
            Destroy(life4);
        }

        if (dificuldade == 2 && valuellifes == 4)
        {
            DieDificuldade4();
        }

        if (valuellifes == 3 && dificuldade != 2)        {            DieNormal();        }


    }



    void OnTriggerEnter(Collider other)
    {

        if (other.tag == ("Enemie"))
        {

            valuellifes = valuellifes + 1;


            Instantiate(ExplosionAteroids, other.transform.position, other.transform.rotation);
            Destroy(other.gameObject);



        }
    }

    void DieDificuldade4()
    {

        // The high-score canvas appears when the count equals or beats the stored best, but not
        // while that best is 0.
        if (scriptHit.numberAst >= scriptHit.highScore && scriptHit.highScore != 0)
        {
            NewHS.enabled = true;
        }
        CoinToDisappear.SetActive(false);

        isDead = true;
        StartCoroutine(Die());

        gamecontroller.isdead = true;


        DefautCanvas.enabled = false;

        DeadCanvas.enabled = true;



    }

    void DieNormal()
    {


        if (scriptHit.numberAst >= scriptHit.highScore && scriptHit.highScore != 0)
        {
            NewHS.enabled = true;
        }


        CoinToDisappear.SetActive(false);
        gamecontroller.isdead = true;
        isDead = true;
        StartCoroutine(Die());
        DefautCanvas.enabled = false;

        DeadCanvas.enabled = true;

    }

    void ShowAdd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    IEnumerator Die()
    {
        // Lets 0.8 seconds of scaled time pass, while the scale is still 1. Once the scale is 0,
        // FixedUpdate stops running, which ends the repeated death checks.
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 0;
    }
}
