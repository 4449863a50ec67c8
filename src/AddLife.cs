/*
 * Hides Earth at start and shows it again only when the stored Dificuldade preference equals 2.
 */
using UnityEngine;

public class AddLife : MonoBehaviour {

    public GameObject Earth;
    int dificuldade;

	// Use this for initialization
	void Start () {
        Earth.SetActive(false);
        dificuldade = PlayerPrefs.GetInt("Dificuldade");
        if(dificuldade == 2)
        {
            Earth.SetActive(true);
        }
	}
	
}
