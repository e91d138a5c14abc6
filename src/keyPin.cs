/*
 * Tracks one key pin, numbered from its name, and pairs it with the driver, serrated or spool pin
 * of the same number. The lock reloads through lockBody.ResetLock when this pin rises above the
 * bibleCap or its collider center passes the paired pin's. Contacts also feed shared state: a
 * serrated pin's first touch records its position and sets it in cutawayCore. A spool touch
 * records the spool's height. Hook pick contact keeps the pin from sinking below minY.
 */
using UnityEngine;

public class keyPin : MonoBehaviour
{

    public static bool isPushed;
    public float length;
    public Rigidbody rb;
    public Rigidbody driverRB;
    public Rigidbody pickRB;
    public Rigidbody bibleCapRB;
    public Rigidbody driverPinRB;
    public bool canMove;
    public float minY;
    public double startY;
    public string pinNum;
    public Bounds bounds;
    public Bounds driverBounds;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Takes the characters after index 6 as pinNum, so "keyPin3" gives "3".
        pinNum = name.Substring(6);
        bibleCapRB = GameObject.Find("bibleCap").GetComponent<Rigidbody>();

        // Tries driver, then serrated, then spool; GameObject.Find only returns active objects, so
        // the first active match is used.
        if (GameObject.Find("driverPin" + pinNum))
        {
            driverPinRB = GameObject.Find("driverPin" + pinNum).GetComponent<Rigidbody>();
        }
        else if (GameObject.Find("serratedPin" + pinNum))
        {
            driverPinRB = GameObject.Find("serratedPin" + pinNum).GetComponent<Rigidbody>();
        }
        else if(GameObject.Find("spoolPin" + pinNum))
        {
            driverPinRB = GameObject.Find("spoolPin" + pinNum).GetComponent<Rigidbody>();
        }
        
        length = transform.localScale.z;

        canMove = true;
        startY = transform.position.y;
        bounds = GetComponent<MeshCollider>().bounds;

        driverBounds = driverPinRB.GetComponent<CapsuleCollider>().bounds;

        // Start height less half the collider's half-height. For example, y 10 with extent 0.4
        // gives 9.8.
        minY = rb.transform.position.y - bounds.extents.y / 2;

    }

    // Update is called once per frame
    void Update()
    {
        // Re-read every frame because both pins move; the Start copies would be stale.
        bounds = GetComponent<MeshCollider>().bounds;

        driverBounds = driverPinRB.GetComponent<CapsuleCollider>().bounds;

        if (rb.transform.position.y > bibleCapRB.transform.position.y)
        {
            lockBody.ResetLock();
        }

        if (bounds.center.y > driverBounds.center.y)
        {
            lockBody.ResetLock();
        }

    }

    void OnCollisionEnter(Collision collision)
    {
        // The hasSet check keeps later serrated contacts from being recorded and set again.
        if (collision.gameObject.name.Contains("serrated") && (serratedPin.hasSet == false))
        {
            GameObject pin = collision.gameObject;
            Debug.Log("collison by " + pin.name + ". Vector = " + pin.transform.position);
            cutawayCore.serratedPinVectors.Add(pin.transform.position);
            cutawayCore.setSerratedPin();
        }
        if(collision.gameObject.name.Contains("spool")){
            spoolPin.spoolYOrig = collision.gameObject.GetComponent<Rigidbody>().position.y;
        }

        if (collision.gameObject.name.Contains("hookpick"))
        {
            Vector3 v = this.gameObject.transform.position;
            // If the pin's lower estimate drops below minY, it is pushed to minY + 0.5.
            // OnCollisionStay repeats this while contact lasts.
            if (rb.transform.position.y - bounds.extents.y / 2 < minY)
            {
                rb.MovePosition(new Vector3(v.x, minY + 0.5f, v.z));
            }
        }
    }
    
    void OnCollisionStay(Collision collision)
    {
        
        if (collision.gameObject.name.Contains("hookpick"))
        {
            Vector3 v = this.gameObject.transform.position;
            if (rb.transform.position.y - bounds.extents.y / 2 < minY)
            {
                rb.MovePosition(new Vector3(v.x, minY + 0.5f, v.z));
            }
        }
    }


    void OnCollisionExit(Collision collision)
    {
    }
}
