/*
 * A trigger that catches the serrated pin while it is next in the binding order. Each catch stops
 * the pin, takes one serration off cutawayCore.serrations and calls cutawayCore.moveSerratedPin.
 * Once serrations reach zero the pin passes through.
 */
using UnityEngine;

public class serratedPinCatch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        // Guards an empty binding list; only the front pin is ever caught.
        if (shearLine.pins.Count > 0 && shearLine.pins[0].Contains("serrated"))
        {
            // Names in shearLine.pins must match scene object names for this lookup.
            GameObject serratedPin = GameObject.Find(shearLine.pins[0]);
            BoxCollider serratedPinCollider = serratedPin.GetComponent<BoxCollider>();
            Rigidbody serratedPinRB = serratedPin.GetComponent<Rigidbody>();
            if (other.GetComponent<BoxCollider>().Equals(serratedPinCollider))
            {
                if (cutawayCore.serrations > 0)
                {
                    Debug.Log("Stopping serrated pin at " + serratedPin.transform.position);
                    Vector3 serratedPinPos = new Vector3(serratedPin.transform.position.x, serratedPin.transform.position.y, serratedPin.transform.position.z);
                    serratedPin.transform.position = serratedPinPos;
                    // Zeroing motion and gravity leaves the pin hanging until
                    // serratedPin.OnCollisionEnter restores gravity on key pin contact.
                    serratedPinRB.velocity = Vector3.zero;
                    serratedPinRB.angularVelocity = Vector3.zero;
                    serratedPinRB.useGravity = false;
                    cutawayCore.serrations--;
                    Debug.Log("setting serrations to " + cutawayCore.serrations);
                    cutawayCore.moveSerratedPin();

                }
                
            }
        }

    }
}
