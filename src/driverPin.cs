/*
 * Caps how high this pin can rise and reloads the lock once it climbs above the bibleCap object.
 * Update does both checks every frame.
 */
using UnityEngine;

public class driverPin : MonoBehaviour
{

    public static bool isPushed = false;

    public static float maxY = 7f;
    public Rigidbody rb;
    public Rigidbody bibleCapRB;
    public Bounds bounds;


    void Start()
    {

        rb = GetComponent<Rigidbody>();
        // Read once, so the extents used below stay at their starting size.
        bounds = GetComponent<CapsuleCollider>().bounds;

        bibleCapRB = GameObject.Find("bibleCap").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 v = this.gameObject.transform.position;
        // Subtracts the full collider height (twice the extent) from y. If the result exceeds
        // maxY, e.g. 7, the pin is moved to 6.5.
        if (rb.transform.position.y - bounds.extents.y * 2 > maxY)
        {
            rb.MovePosition(new Vector3(v.x, maxY - 0.5f, v.z));
        }

        if (rb.transform.position.y > bibleCapRB.transform.position.y)
        {
            lockBody.ResetLock();
        }

    }

    void OnCollisionEnter(Collision collision)
    {
    }
    void OnCollisionExit(Collision collision)
    {
    }
}
