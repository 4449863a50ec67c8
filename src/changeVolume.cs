/*
 * Sets three audio sources to the saved "Volume" value once at Start. GetFloat gives 0 if that
 * value was never saved.
 */
using UnityEngine;

public class changeVolume : MonoBehaviour {

	

	public AudioSource Bomba1;
	public AudioSource Bomba2;
	public AudioSource Coin;
	private ChangeScene Script;
	private float volume;

	
	void Start () {

		Script = FindObjectOfType<ChangeScene>();
		volume = PlayerPrefs.GetFloat("Volume");
		Bomba1.volume = volume;
		Bomba2.volume = volume;
		Coin.volume = volume;
	
	}
	
	
}
