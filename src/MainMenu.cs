/*
 * Stores 2 under Level, which ChangeScene.GoBack maps to scene 0.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	void Start () {
        PlayerPrefs.SetInt("Level", 2);
	}

}
