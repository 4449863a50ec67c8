using UnityEngine;

public class AddLife : MonoBehaviour {

    public GameObject Earth;
    int Dificuldade_3;

	// Use this for initialization
	void Start () {
        Earth.SetActive(false);
        Dificuldade_3 = PlayerPrefs.GetInt("Dificuldade");
        if(Dificuldade_3 == 2)
        {
            Earth.SetActive(true);
        }
	}
	
}
