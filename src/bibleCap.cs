/*
 * Keeps the collider on this object in a static field so other scripts can switch it on or off
 * without a reference. Start must run before either static call.
 */
using UnityEngine;

public class bibleCap : MonoBehaviour
{
    private static Collider m_Collider;

    public static bool isCapTouched = false;


    void Start()
    {

        m_Collider = GetComponent<Collider>();

    }

    void Update()
    {
    }

    public static void EnableCollision()
    {
        m_Collider.enabled = true;
    }

    public static void DisableCollision()
    {
        m_Collider.enabled = false;
    }

    void OnCollisionEnter(Collision collision)
    {

    }

    void OnCollisionStay(Collision collision)
    {
    }

    void OnCollisionExit(Collision collision)
    {
    }
}
