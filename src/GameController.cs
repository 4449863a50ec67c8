/*
 * Sets up a run from the stored difficulty, then runs two loops until isdead becomes true.
 * SpawnWaves places waves of hazardCount hazard pairs, one at the top row and one mirrored at -y.
 * It waits delayTime between pairs and waveWait between waves. SpawnCoin drops a coin pair every 9
 * to 14 seconds. On each pass it also starts two timers that shorten delayTime, so hazards speed
 * up as the run goes on.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

    public LoseLife LoseLifeScript;
    int dificuldade;
    GameObject coinInstntiate;
    public GameObject coin;
    GameObject hazardInstantiated;
    public GameObject hazard;
    public Vector3 spawnValues;
    public Vector3 spawnValues1;
    public int hazardCount;
    public float delayTime;
    public float StartWait;
    public float waveWait;
    public float SizeX1;
    public float SizeX2;
    public float SizeY1;
    public float SizeY2;
    public float SizeZ1;
    public float SizeZ2;

    Vector3 RandomSize;
    int RandomTimeSec;
    /// <summary>
    /// Both loops test this only at the top of an iteration. A pending wait therefore finishes, and
    /// SpawnWaves completes its current wave, before spawning stops.
    /// </summary>
    public bool isdead = false;

    void Start()
    {
        LoseLifeScript = FindObjectOfType<LoseLife>();
        dificuldade = PlayerPrefs.GetInt("Dificuldade");
        // Easy and medium spawn 10 pairs per wave at 2.2 s and 1.7 s spacing; hard spawns 15 pairs
        // at 1.0 s. Other values keep the Inspector settings.
        if(dificuldade == 0)
        {
            hazardCount = 10;
            delayTime = 2.2f;
        }
        if (dificuldade == 1)
        {
            hazardCount = 10;
            delayTime = 1.7f;
        }
        if (dificuldade == 2)
        {
            hazardCount = 15;
            delayTime = 1.0f;
        }
        StartCoroutine(SpawnWaves());
        StartCoroutine(SpawnCoin());

        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// After 15 s, lowers hard's delayTime by 0.1 while it is above 0.7.
    /// </summary>
    IEnumerator TimeDownHard()
    {
        yield return new WaitForSeconds(15);
        if (delayTime > 0.7f && dificuldade == 2)
        {
            delayTime -= 0.1f;
        }
    }

    /// <summary>
    /// After 10 s, lowers delayTime by 0.1 while it is above 1.5 on easy or 1.3 on medium; starting
    /// from 2.2, easy needs about seven steps to reach its floor.
    /// </summary>
    IEnumerator TimeDown()
    {
        yield return new WaitForSeconds(10);
        if(delayTime > 1.5f && dificuldade == 0)
        {
            delayTime -= 0.1f;
        }
        if(delayTime > 1.3f && dificuldade == 1)
        {
            delayTime -= 0.1f;
        }
    }

    IEnumerator SpawnCoin()
    {
        while (!isdead)
        {
            StartCoroutine(TimeDownHard());
            StartCoroutine(TimeDown());
            // The integer overload excludes the maximum, so the wait is 9 to 14 whole seconds.
            RandomTimeSec = Random.Range(9, 15);
            yield return new WaitForSeconds(RandomTimeSec);
            // Each coin is placed one unit off the matching hazard row in y, and shifted one unit
            // in x (left for the top coin, right for the bottom coin).
            Vector3 spawnPosition1 = new Vector3(Random.Range(-spawnValues.x, spawnValues.x)-1, spawnValues.y -1, spawnValues.z);
            Vector3 spawnPosition2 = new Vector3(Random.Range(-spawnValues1.x, spawnValues1.x) +1, -spawnValues1.y +1, spawnValues1.z);
            Quaternion spawnRotation = Quaternion.identity;
            coinInstntiate = Instantiate(coin, spawnPosition1, spawnRotation);
            coinInstntiate = Instantiate(coin, spawnPosition2, spawnRotation);
        }
    }

    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(StartWait);
        while (!isdead)
        {
            for (int i = 0; i < hazardCount; i++)
            {
                RandomSize.x = UnityEngine.Random.Range(SizeX1, SizeX2);
                RandomSize.y = UnityEngine.Random.Range(SizeY1, SizeY2);
                RandomSize.z = UnityEngine.Random.Range(SizeZ1, SizeZ2);
                // The random scale goes on the hazard template before both copies are made, so
                // each pair shares one size and later pairs take new sizes.
                hazard.transform.localScale = RandomSize;
                Vector3 spawnPosition = new Vector3(Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
                Vector3 spawnPosition1 = new Vector3(Random.Range(-spawnValues1.x, spawnValues1.x), -spawnValues1.y, spawnValues1.z);
                Quaternion spawnRotation = Quaternion.identity;
                hazardInstantiated = Instantiate(hazard, spawnPosition, spawnRotation);
                hazardInstantiated = Instantiate(hazard, spawnPosition1, spawnRotation);
                yield return new WaitForSeconds(delayTime);
            } yield return new WaitForSeconds(waveWait);
        }
    }
}
