using UnityEngine;

public class BallControl : MonoBehaviour {

    public Vector3 circleCentre;
    Vector3 offset;
    public Vector3 radius;
    Vector3 screenPoint;
    Vector3 offset1;

    public Color colorToChange;

	/// <summary>
	/// This pins the object to an ellipse around circleCentre: the direction from circleCentre is
	/// scaled by radius per axis.
	/// </summary>
	void Update ()
    {
        offset = transform.position - circleCentre;

        offset.Normalize();
        offset = Vector3.Scale(offset, radius);
        transform.position = circleCentre + offset;
    }

    /// <summary>
    /// Stores the gap between the object and the pointer, so dragging does not snap the object's
    /// centre to the finger.
    /// </summary>
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset1 = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

    }

    void OnMouseDrag()
    {
        // Keeps the object's original screen depth, so the pointer maps onto the plane it was
        // grabbed in.
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset1;

        transform.position = curPosition;
    }
}
