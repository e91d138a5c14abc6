/*
 * Turns the lock core and the tension tool together around their collider centers to show tension,
 * pin setting, false sets and the final turn. All state is static and shared: other scripts call
 * these methods and read flags such as tensionApplied, heavyTensionApplied and falseSet. Start
 * must have found the scene objects and their centers before any other call. Each turn is a
 * configured value times that frame's Time.deltaTime, while rotationAmount sums the unscaled
 * values. NoTension relies on that sum to turn back.
 */
using System.Collections.Generic;
using UnityEngine;

public class cutawayCore : MonoBehaviour
{
    /// <summary>
    /// Scene objects looked up by name in Start. core and tensiontool are the ones turned; the two
    /// collider objects only supply pivot centers.
    /// </summary>
    public static GameObject core, coreCollider, tensiontool, tensionCollider;
    public static Collider m_Collider, m_tensionCollider;
    /// <summary>
    /// Pivot points taken once in Start from the collider bounds; later rotations do not refresh
    /// them.
    /// </summary>
    public static Vector3 m_Center, m_tensionCenter;
    /// <summary>
    /// Contact positions added by keyPin when a serrated pin first touches it. The list is created
    /// by lockBody.GenLock, and setSerratedPin reads only the first entry.
    /// </summary>
    public static List<Vector3> serratedPinVectors;
    /// <summary>
    /// True while the core is at rest. NoTension does nothing while it is true.
    /// </summary>
    public static bool atStartRotation = true;
    /// <summary>
    /// Running sum of unscaled rotation values since the last reset. For example, ApplyTension
    /// followed by PinSet gives 200 + 75 = 275.
    /// </summary>
    public static int rotationAmount = 0;
    public static bool tensionApplied = false;
    public static bool heavyTensionApplied = false;
    public static bool falseSet = false;
    public static bool serratedpin = false;

    /// <summary>
    /// All rotation amounts below share these units and are multiplied by Time.deltaTime when
    /// applied.
    /// </summary>
    public static int normalTension = 200;

    public static int pinSetRotate = 75;
    public static int serratedPinRotate = 25;
    public static int heavyTension = 400;
    public static int falseSetTension = 300;
    public static int winRotate = 2000;
    /// <summary>
    /// serrations is picked by setSerratedPin from the contact height; serratedRotate is then
    /// counted down by moveSerratedPin.
    /// </summary>
    public static int serrations = 0;
    public static int serratedRotate = 0;

    void Start()
    {

        core = GameObject.Find("cutawayCore");
        coreCollider = GameObject.Find("coreCollider");
        tensiontool = GameObject.Find("tensiontool");
        tensionCollider = GameObject.Find("tensionCollider");

        m_Collider = coreCollider.GetComponent<Collider>();
        m_tensionCollider = tensionCollider.GetComponent<Collider>();

        m_Center = m_Collider.bounds.center;
        m_tensionCenter = m_tensionCollider.bounds.center;

    }

    void Update()
    {

    }

    public static void RotateOnWin()
    {
        // Turns the core, the tool and every key pin from keyPin1 up to pinsInLock around the core
        // center. Each pin's rigidbody is made kinematic so physics stops moving it while it
        // follows the core.
        core.transform.RotateAround(m_Center, Vector3.left, winRotate * Time.deltaTime);
        tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, winRotate * Time.deltaTime);
        for (int i = 1; i <= lockBody.pinsInLock; i++)
        {
            GameObject pin = GameObject.Find("keyPin" + i);
            pin.transform.RotateAround(m_Center, Vector3.left, winRotate * Time.deltaTime);
            pin.transform.position = new Vector3(pin.transform.position.x, pin.transform.position.y, pin.transform.position.z);
            pin.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    public static void ApplyTension()
    {
        // A first call from rest adds normalTension and marks tension on. Later calls act only
        // while heavy tension is on; with normal tension alone, a repeat call changes nothing.
        if (tensionApplied == false)
        {
            core.transform.RotateAround(m_Center, Vector3.left, normalTension * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, normalTension * Time.deltaTime);
            atStartRotation = false;
            rotationAmount = rotationAmount + normalTension;
            tensionApplied = true;
            heavyTensionApplied = false;
            Debug.Log("Adding Tension. Rotated: " + rotationAmount);
        }
        else if (heavyTensionApplied == true)
        {
            // Steps back by normalTension, not heavyTension. For example, HeavyTension from rest
            // gives 400, and this then leaves 400 - 200 = 200.
            core.transform.RotateAround(m_Center, Vector3.left, normalTension * -1 * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, normalTension * -1 * Time.deltaTime);
            rotationAmount = rotationAmount - normalTension;
            heavyTensionApplied = false;
            Debug.Log("Removing Heavy Tension. Rotated: -" + rotationAmount);
        }
    }

    public static void PinSet()
    {
        // Advances the core by pinSetRotate on every call, with no flag checked.
        core.transform.RotateAround(m_Center, Vector3.left, pinSetRotate * Time.deltaTime);
        tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, pinSetRotate * Time.deltaTime);
        rotationAmount = rotationAmount + pinSetRotate;
    }

    public static void NoTension()
    {
        // Turns back by the whole accumulated amount and clears the tension flags. falseSet is
        // left as it is.
        if (atStartRotation == false)
        {
            core.transform.RotateAround(m_Center, Vector3.left, rotationAmount * -1 * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, rotationAmount * -1 * Time.deltaTime);
            Debug.Log("Removed all Tension. Rotated: -" + rotationAmount);
            atStartRotation = true;
            rotationAmount = 0;
            tensionApplied = false;
            heavyTensionApplied = false;
        }
    }

    public static void HeavyTension()
    {
        // From rest this jumps straight to heavyTension (400). After normal tension it adds
        // another normalTension, so 200 + 200 also reaches 400. If heavy tension is already on,
        // nothing happens.
        if (tensionApplied == false)
        {
            core.transform.RotateAround(m_Center, Vector3.left, heavyTension * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, heavyTension * Time.deltaTime);
            atStartRotation = false;
            rotationAmount = rotationAmount + heavyTension;
            tensionApplied = true;
            heavyTensionApplied = true;
            Debug.Log("Adding Heavy Tension before any other tension. Rotated: " + rotationAmount);
        }
        else if (heavyTensionApplied == false)
        {
            core.transform.RotateAround(m_Center, Vector3.left, normalTension * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, normalTension * Time.deltaTime);
            rotationAmount = rotationAmount + normalTension;
            heavyTensionApplied = true;
            Debug.Log("Adding Heavy Tension after normal. Rotated: " + rotationAmount);
        }
    }

    public static void FalseSet()
    {
        // Adds falseSetTension and tilts the pin named by shearLine.pins[0] by -400 times
        // deltaTime around its own collider center. leaveFalseSet tilts it back by +400.
        core.transform.RotateAround(m_Center, Vector3.left, falseSetTension * Time.deltaTime);
        tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, falseSetTension * Time.deltaTime);
        rotationAmount = rotationAmount + falseSetTension;
        falseSet = true;
        GameObject pin = GameObject.Find(shearLine.pins[0]);
        Collider pinCollider = pin.GetComponent<Collider>();
        pin.transform.RotateAround(pinCollider.bounds.center, Vector3.left, (-400) * Time.deltaTime);
        Debug.Log("False Set on " + pin.name + ". Rotated: " + rotationAmount);
    }

    public static void leaveFalseSet()
    {
        // Above falseSetTension it removes that amount, e.g. 500 becomes 200. Otherwise it removes
        // a fixed 100, e.g. 275 becomes 175.
        if (rotationAmount > falseSetTension)
        {
            core.transform.RotateAround(m_Center, Vector3.left, falseSetTension * -1 * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, falseSetTension * -1 * Time.deltaTime);
            rotationAmount = rotationAmount + falseSetTension * -1;
        }
        else
        {
            core.transform.RotateAround(m_Center, Vector3.left, 100f * -1 * Time.deltaTime);
            tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, 100f * -1 * Time.deltaTime);
            rotationAmount = rotationAmount - 100;
        }
        falseSet = false;
        GameObject pin = GameObject.Find(shearLine.pins[0]);
        Collider pinCollider = pin.GetComponent<Collider>();
        pin.transform.RotateAround(pinCollider.bounds.center, Vector3.left, 400 * Time.deltaTime);
        Debug.Log("Overcome False Set. Rotated: " + rotationAmount);
    }

    public static void setSerratedPin()
    {
        GameObject pin = GameObject.Find(shearLine.pins[0]);
        BoxCollider pinCollider = pin.GetComponent<BoxCollider>();

        // Bands by contact y. Below 15.83 gives 3 serrations, collider center 24 and maxY 15.8. Up
        // to 17.03 gives 2, center 18 and maxY 17. Up to 18.25 gives 1, center 12 and maxY 18.22.
        // Above 18.25 gives 0 with center 0, leaving serratedRotate and maxY unchanged. For
        // example, y 16.5 takes the second band. A y exactly on a bound matches no band.
        float contactY = serratedPinVectors[0].y;
        if (contactY < 15.83)
        {
            pinCollider.center = new Vector3(pinCollider.center.x, 24, pinCollider.center.z);
            serrations = 3;
            serratedRotate = 3;
            serratedPin.maxY = 15.8f;
        }
        else if (contactY < 17.03 && contactY > 15.83)
        {
            pinCollider.center = new Vector3(pinCollider.center.x, 18, pinCollider.center.z);
            serrations = 2;
            serratedRotate = 2;
            serratedPin.maxY = 17f;
        }
        else if (contactY < 18.25 && contactY > 17.03)
        {
            pinCollider.center = new Vector3(pinCollider.center.x, 12, pinCollider.center.z);
            serrations = 1;
            serratedRotate = 1;
            serratedPin.maxY = 18.22f;
        }
        else if (contactY > 18.25)
        {
            pinCollider.center = new Vector3(pinCollider.center.x, 0, pinCollider.center.z);
            serrations = 0;
        }
        // Setting hasSet makes keyPin stop calling this for later contacts. The core still
        // advances by pinSetRotate.
        serratedPin.hasSet = true;
        core.transform.RotateAround(m_Center, Vector3.left, pinSetRotate * Time.deltaTime);
        tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, pinSetRotate * Time.deltaTime);
        rotationAmount += pinSetRotate;
    }

    public static void moveSerratedPin()
    {
        // Moves the collider to the next band only when serrations is 2 and serratedRotate is
        // above 2, or serrations is 1 and serratedRotate is above 1. In that case it decrements
        // serratedRotate. The core advances on every call either way.
        serratedPin.hasMoved = true;
        GameObject pin = GameObject.Find(shearLine.pins[0]);
        BoxCollider pinCollider = pin.GetComponent<BoxCollider>();
        Debug.Log("serratedRotate = " + serratedRotate);
        if (serrations == 2 && serratedRotate > 2)
        {
            pinCollider.center = new Vector3(pinCollider.center.x, 18, pinCollider.center.z);
            serratedPin.maxY = 17f;
            serratedRotate -= 1;
        }
        else if (serrations == 1 && serratedRotate > 1)
        {
            pinCollider.center = new Vector3(pinCollider.center.x, 12, pinCollider.center.z);
            serratedPin.maxY = 18.22f;
            serratedRotate -= 1;
        }
        core.transform.RotateAround(m_Center, Vector3.left, pinSetRotate * Time.deltaTime);
        tensiontool.transform.RotateAround(m_tensionCenter, Vector3.left, pinSetRotate * Time.deltaTime);
        rotationAmount += pinSetRotate;
    }

    /// <summary>
    /// Clears the tension state without turning anything. lockBody calls this before reloading the
    /// scene, since static values survive the reload; serration fields are cleared by GenLock
    /// instead.
    /// </summary>
    public static void ResetLockRotation()
    {
        atStartRotation = true;
        rotationAmount = 0;
        tensionApplied = false;
        heavyTensionApplied = false;
        falseSet = false;
        Debug.Log("Resetting Tension. Rotated: " + rotationAmount);
    }
}
