/*
 * On each physics step, asks Unity to destroy this object ten seconds later.
 */
using UnityEngine;

public class DestroyThemselfs : MonoBehaviour {
	
	void FixedUpdate () {
        Destroy(this.gameObject, 10);
	}
}
