/*
 * Keeps the difficulty as 0, 1 or 2 under Dificuldade and moves Earth to Position1, Position2 or
 * Position3 to match. Start applies the stored value, and Easy, Medium and Hard save a new value
 * and then reapply it. An unset key reads as 0, so Earth starts at Position1. Any other value
 * leaves Earth where it is.
 */
using UnityEngine;

public class Dificuldade : MonoBehaviour {

    int dificuldade;
    public Transform Position1;
    public Transform Position2;
    public Transform Position3;
    public GameObject Earth;

    // Use this for initialization
    void Start () {

        ChangeEarth();
	}

    void ChangeEarth()
    {
        dificuldade = PlayerPrefs.GetInt("Dificuldade");
        if (dificuldade == 0)
        {
            Earth.transform.position = Position1.transform.position;
        }
        if (dificuldade == 1)
        {
            Earth.transform.position = Position2.transform.position;
        }
        if (dificuldade == 2)
        {
            Earth.transform.position = Position3.transform.position;
        }
    }


    public void Easy()
    {
        PlayerPrefs.SetInt("Dificuldade", 0);
        ChangeEarth();
    }

    public void Medium()
    {
        PlayerPrefs.SetInt("Dificuldade", 1);
        ChangeEarth();
    }

    public void Hard()
    {
        PlayerPrefs.SetInt("Dificuldade", 2);
        ChangeEarth();
    }
}
