/*
 * Colours a key pin red while it is inside this trigger and white when it leaves, setting
 * hasOverset to 1 or 0. This happens only once pickMovement.pickMoved is 1 and the other collider
 * is tagged keyPin.
 */
using UnityEngine;

public class overset : MonoBehaviour
{
    public static int hasOverset;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (pickMovement.pickMoved == 1 && other.tag == "keyPin")
        {
            hasOverset = 1;
            foreach (Renderer renderer in other.GetComponentsInChildren<Renderer>()) {
     renderer.material.color = Color.red;
 }
        }
    }
    
    void OnTriggerExit(Collider other){
          if (pickMovement.pickMoved == 1 && other.tag == "keyPin")
        {
            hasOverset = 0;
            foreach (Renderer renderer in other.GetComponentsInChildren<Renderer>()) {
     renderer.material.color = Color.white;
 }
        }
    }
}
