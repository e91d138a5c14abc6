/*
 * Drags the object with the mouse along world x only and snaps it back to its start on release.
 * OnMouseDown stores the origin and the cursor offset at a fixed screen depth of 50. OnMouseDrag
 * keeps y and z and moves through the rigidbody. OnMouseUp writes the origin straight to the
 * transform.
 */
using UnityEngine;

public class ghostPickMovement : MonoBehaviour
{
    private Vector3 oPosition;
    private Vector3 position;

    /// <summary>
    /// Set to 1 on every press and never cleared in this class.
    /// </summary>
    public static int pickMoved;

    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 origin;
    private Vector3 curScreenPoint;
    private Vector3 curPosition;

    public Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Input.multiTouchEnabled = false;
    }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        screenPoint.z = 50f;
        origin = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        pickMoved = 1;
    }

    void OnMouseDrag()
    {
        curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        curPosition.z = gameObject.transform.position.z;
        curPosition.y = gameObject.transform.position.y;
        rb.MovePosition(curPosition);
    }

    void OnMouseUp()
    {
        transform.position = origin;
    }
}
