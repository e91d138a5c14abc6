/*
 * Links the UI tension slider to the lock. Update makes the slider usable only while
 * tensiontool.IsLockTensioned. ValueChangedCheck, hooked up in Start, copies the value into
 * currentTension and the input field, then acts by band. Above upperTension it freezes the key
 * pins and calls HeavyTension. Inside the window it runs the front-pin checks. Below lowerTension
 * after tension it resets the lock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class tensionSlider : MonoBehaviour
{
    public Slider m_slider;

    public Toggle m_toggle;
    /// <summary>
    /// Static; shearLine.OnTriggerEnter compares it against the tension window.
    /// </summary>
    public static int currentTension;

    public InputField m_input;
    /// <summary>
    /// True once heavy or in-window tension was applied; tensiontool.Update resets the lock if the
    /// tool then leaves.
    /// </summary>
    public static bool wasTension = false;
    public bool tensionInserted = false;

    // Start is called before the first frame update
    void Start()
    {

        m_slider.onValueChanged.AddListener(delegate { ValueChangedCheck(); });
    }

    void OnGUI()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (tensiontool.IsLockTensioned())
        {
            m_slider.interactable = true;
            tensionInserted = true;
        }
        else
        {
            m_slider.interactable = false;
            tensionInserted = false;
        }


    }


    public void ValueChangedCheck()
    {
        // The cast truncates, so 35.9 becomes 35.
        currentTension = (int)m_slider.value;
        m_input.text = currentTension.ToString();

        GameObject[] pins = GameObject.FindGameObjectsWithTag("keyPin");

        if(tensionInserted)
        {
            // A value exactly at lowerTension or upperTension matches no band and only unfreezes
            // the key pins.
            if (currentTension > shearLine.upperTension)
            {
                cutawayCore.HeavyTension();
                wasTension = true;
                foreach(GameObject pin in pins)
                {
                    Rigidbody pinRB = pin.GetComponent<Rigidbody>();
                    pinRB.isKinematic = true;
                }
                // Returning early skips the unfreeze loop, so the key pins stay frozen until
                // tension drops.
                return;
            }
            else if(currentTension > shearLine.lowerTension && currentTension < shearLine.upperTension)
            {
                if(shearLine.CheckFalseSet())
                {
                    Debug.Log("Next binding pin is the spool.");
                    if(!cutawayCore.falseSet)
                    {
                        cutawayCore.FalseSet();
                    }

                }
                else if (shearLine.CheckSerratedPin())
                {
                    Debug.Log("Next binding is the serrated pin");
                    if(!serratedPin.hasSet)
                    {
                        cutawayCore.setSerratedPin();
                    }
                }
                else
                {
                    cutawayCore.ApplyTension();
                }

                wasTension = true;
            }
            else if(currentTension < shearLine.lowerTension && wasTension)
            {
                cutawayCore.NoTension();
                wasTension = false;
                lockBody.removeTensionTool = true;
                lockBody.ResetLock();
            }

            foreach (GameObject pin in pins)
            {
                Rigidbody pinRB = pin.GetComponent<Rigidbody>();
                pinRB.isKinematic = false;
            }
        }
    }
}
