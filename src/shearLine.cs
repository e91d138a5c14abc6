/*
 * Holds the lock's binding order and tension window and decides when a pin sets at the shear line.
 * When randomBinding is true, Start builds pin names from lockBody.driverPins, shuffles them,
 * keeps a copy in originalPins and rolls a random tension window. When it is false, Start replays
 * the saved order. OnTriggerEnter removes the front pin once the pick, tension and tool conditions
 * hold, freezes it and reports to cutawayCore. CheckFalseSet and CheckSerratedPin peek at the
 * front pin for tensionSlider and for this class.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class shearLine : MonoBehaviour
{
    public GameObject[] driverPins;
    /// <summary>
    /// Remaining binding order; index 0 is the next pin that can set.
    /// </summary>
    public static List<string> pins;
    /// <summary>
    /// Full shuffled order, kept so a later Start can replay it.
    /// </summary>
    public static List<string> originalPins;
    public int pinCount;
    public static int tension = 0;
    /// <summary>
    /// Static, so its value carries between Start calls; true rolls a new order, false reuses
    /// originalPins.
    /// </summary>
    public static bool randomBinding = true;
    public static int lowerTension;
    public static int upperTension;
    public GameObject newButton;


    // Start is called before the first frame update
    void Start()
    {
        if (randomBinding)
        {
            pins = new List<string>();
            originalPins = new List<string>();

            pinCount = lockBody.pinsInLock;
            Debug.Log("pincount: " + pinCount);
            for (int i = 0; i < pinCount; i++)
            {

                // Unknown prefixes are skipped, but the suffix stays i + 1:
                // ["driver","spool","serrated"] yields driverPin1, spoolPin2, serratedPin3.
                if (lockBody.driverPins[i].StartsWith("driver"))
                {
                    pins.Add("driverPin" + (i + 1));
                }
                else if (lockBody.driverPins[i].StartsWith("spool"))
                {
                    pins.Add("spoolPin" + (i + 1));
                }
                else if (lockBody.driverPins[i].StartsWith("serrated"))
                {
                    pins.Add("serratedPin" + (i + 1));
                }
            }

            for (int i = 0; i < pins.Count; i++)
            {
                string temp = pins[i];
                // Fisher–Yates shuffle: the int overload of Random.Range excludes its maximum, so
                // each slot draws from the unshuffled tail [i, Count-1], and originalPins records
                // each choice in order.
                int randomIndex = Random.Range(i, pins.Count);
                pins[i] = pins[randomIndex];
                originalPins.Add(pins[i]);
                pins[randomIndex] = temp;
            }

            string bindingOrder = "";
            for(int i =0; i < pins.Count; i++)
            {
                bindingOrder = bindingOrder + pins[i] + ", ";
            }
            Debug.Log("Random binding is: " + bindingOrder);


            // Integer ranges exclude the top value: lower is 10–35 and upper is 50–69, so the
            // window is never empty.
            lowerTension = Random.Range(10,36);
            upperTension = Random.Range(50,70);
        }
        else
        {
            // Copies rather than shares, so removals in OnTriggerEnter leave originalPins intact.
            pins.Clear();
            foreach(string pin in originalPins)
            {
                pins.Add(pin);
            }

            Debug.Log("RandomBinding = false");
        }

    }


    // Update is called once per frame
    void Update()
    {
         
    }

    //checks if the next pin is a false set pin
    public static bool CheckFalseSet()
    {
        if (pins.Count > 0 && pins[0].Contains("spool"))
        {
            return true;
        }

        return false;
    }

    //checks if the next pin is a serrated pin
    public static bool CheckSerratedPin()
    {
        if(pins.Count > 0 && pins[0].Contains("serrated"))
        {
            return true;
        }

        return false;
    }

    //called when a pin touches the shear line, removes the correct pins from the list, and handles the false set pin
    private void OnTriggerEnter(Collider other)
    {
        // No pin sets until the pick has been pressed and overset.hasOverset is zero.
        if (pickMovement.pickMoved == 1 && overset.hasOverset == 0)
        {
            // Strict bounds: with lower 20 and upper 60, tensions 21–59 set pins, but 20 and 60 do
            // not.
            if (lowerTension < tensionSlider.currentTension && tensionSlider.currentTension < upperTension && 
                tensiontool.IsLockTensioned() && pins.Count > 0)
            {
                //if it's correct binding order
                if (other.name == pins[0])
                {
                    // Only the exact front pin counts; any other pin crossing the line is ignored.
                    if (other.name.Contains("spool"))
                    {
                        cutawayCore.leaveFalseSet();
                        pins.Remove(other.name);
                    }
                    else if (other.name.Contains("serrated"))
                    {
                        pins.Remove(other.name);
                    }
                    else
                    {
                        pins.Remove(other.name);
                    }
                    string pinsLeft = "";
                    for (int i = 0; i < pins.Count; i++)
                    {
                        pinsLeft = pinsLeft + ", " + pins[i];
                    }
                    Debug.Log("A pin was set. There are " + pins.Count + " pins left: " + pinsLeft);
                    // Kinematic holds the set pin at the shear line instead of letting it fall.
                    other.attachedRigidbody.isKinematic = true;
                    other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z);
                    cutawayCore.PinSet();
                    if (pins.Count == 0)
                    {
                        // The winning state needs an object named "newButton" in the scene.
                        newButton = GameObject.Find("newButton");
                        newButton.GetComponent<Button>().interactable = true;
                        cutawayCore.RotateOnWin();
                        
                    }
                    else // this is here for sit they set a second pin with the same tension instead of pressing the button to the next pin - if it's the false set, trigger
                    {
                        // Checks the new front pin at once, so a spool or serrated pin reacts
                        // without the slider moving; the falseSet and hasSet guards stop repeat
                        // calls.
                        if (CheckFalseSet())
                        {
                            if (!cutawayCore.falseSet)
                            {
                                cutawayCore.FalseSet();
                            }
                        }
                        else if (CheckSerratedPin())
                        {
                            if(!serratedPin.hasSet)
                            {
                                cutawayCore.setSerratedPin();
                            }
                        }
                    }
                }

            }
        }
    }

    
}
