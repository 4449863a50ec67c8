/*
 * Moves the object toward the world origin at a random speed chosen once for each object.
 */
using UnityEngine;

public class MoveToCentre : MonoBehaviour {

    public float velocity1;
    public float velocity2;
    float speed;

    void Start () {
        speed= Random.Range(velocity1, velocity2);
    }

    void FixedUpdate () {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, 0), speed/100);
    }
}
