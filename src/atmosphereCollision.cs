/*
 * Destroys objects tagged "Enemie" that enter this trigger. It spawns an explosion at each one and
 * reports it to the HitDestroy instance found at Start.
 */
using UnityEngine;

public class atmosphereCollision : MonoBehaviour {

    public GameObject explosion;

    private HitDestroy hitDestroyScript;
    void Start () {

        hitDestroyScript = FindObjectOfType<HitDestroy>();
	}
	
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {


        if (other.tag == "Enemie")
        {

            Instantiate(explosion, other.transform.position, transform.rotation);
            hitDestroyScript.AddMeteors();
            Destroy(other.gameObject);

        }
    }
}
