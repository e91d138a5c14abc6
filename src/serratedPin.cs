/*
 * Limits how high the serrated pin can rise and gives it back gravity when it touches a key pin.
 * Update clamps its height against maxY, using collider bounds captured once in Start, and calls
 * lockBody.ResetLock whenever the pin rises above bibleCap. The static hasSet is read by shearLine
 * and tensionSlider.
 */
using UnityEngine;

public class serratedPin : MonoBehaviour
{
    public static float maxY = 24f;
    public static bool hasSet = false;
    public static bool hasMoved = false;

    CapsuleCollider cCollider;
    public Rigidbody rb;
    public Rigidbody bibleCapRB;
    public Bounds bounds;
    // Start is called before the first frame update
    void Start()
    {
        cCollider = gameObject.GetComponent<CapsuleCollider>();
        rb = GetComponent<Rigidbody>();
        // Captured once, so the clamp uses the collider's world-space size at start.
        bounds = GetComponent<CapsuleCollider>().bounds;
        bibleCapRB = GameObject.Find("bibleCap").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = gameObject.transform.position;
        // Example: extents.y 1 and y 27 gives 27 - 2 = 25 > 24, so the pin is moved to 23.5.
        if (rb.transform.position.y - bounds.extents.y * 2 > maxY)
        {
            rb.MovePosition(new Vector3(pos.x, maxY - .5f, pos.z));
        }
        if(rb.transform.position.y > bibleCapRB.transform.position.y)
        {
            lockBody.ResetLock();
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        //let the pin fall again once it touches a key pin
        if(collision.gameObject.name.Contains("keyPin"))
        {
            // Gravity is turned off by serratedPinCatch when it stops the pin.
            if(gameObject.GetComponent<Rigidbody>().useGravity == false)
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }
}
