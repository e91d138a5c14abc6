/*
 * Builds the lock each time the scene loads. On a fresh lock it draws a pin count and key pin
 * lengths from the dropdown difficulty and may place a spool or serrated pin. On later loads it
 * reuses the static values, so a restart shows the same lock. GenLock hides slots above
 * pinsInLock, keeps one upper pin type per remaining slot, and records that type in driverPins.
 * NewLock zeroes pinsInLock before reloading so the next Start generates afresh; ResetLock keeps
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class lockBody : MonoBehaviour
{

    public GameObject keyP, driverP, spoolP, serratedP;
    public Button newButton, restartButton, quitButton;
    public Dropdown m_Dropdown;

    /// <summary>
    /// One length per pin: index i-1 holds pin i's key pin z scale.
    /// </summary>
    public static List<float> pinLengths;

    public static int pinsSet;

    public static int pinsInLock = 0;
    /// <summary>
    /// Filled from the top slot down with Insert(0), so index 0 ends as pin 1. For example, three
    /// pins with a spool at 2 give driverPin, spoolPin, driverPin.
    /// </summary>
    public static List<string> driverPins;

    public static bool removeTensionTool = true;
    public static int spoolPinCount;
    public static List<int> spoolPinLocations;
    public static int serratedPinCount;
    public static List<int> serratedPinLocations;

    void Start()
    {
        
        if(Application.platform == RuntimePlatform.OSXEditor||Application.platform == RuntimePlatform.WindowsEditor){
            Screen.orientation = ScreenOrientation.Landscape;
        }
        driverPins = new List<string>();

        newButton.onClick.AddListener(NewLock);
        restartButton.onClick.AddListener(ResetLock);
        quitButton.onClick.AddListener(Quit);

        m_Dropdown.value = dropdowns.ddValue;

        // pinsInLock of 0 marks a fresh lock, set initially and by NewLock. Otherwise GenLock(1)
        // reuses the stored lists and lengths, and shearLine.tension is zeroed.
        if (pinsInLock == 0)
        {
            pinsInLock = GenPinCount();
            pinLengths = new List<float>();
            GenPinLength();
            GenLock(0);
        }
        else
        {
            GenLock(1);
            shearLine.tension = 0;
        }
    }

    void Update()
    {

    }

    public void NewLock()
    {
        pickMovement.pickMoved = 0;
        pinsInLock = 0;
        // NewLock sets randomBinding true, while ResetLock sets it false.
        shearLine.randomBinding = true;
        cutawayCore.ResetLockRotation();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void ResetLock()
    {
        pickMovement.pickMoved = 0;
        shearLine.randomBinding = false;
        cutawayCore.ResetLockRotation();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public int GenPinCount()
    {

        int pins = 0;
        // Integer Random.Range excludes its upper bound, so easy gives 2 to 4 pins and the other
        // two settings 4 or 5. Any other value returns 0.
        if (m_Dropdown.value == 0)
        {
            pins = Random.Range(2, 5);
        }
        else if (m_Dropdown.value == 1)
        {
            pins = Random.Range(4, 6);
        }
        else if (m_Dropdown.value == 2)
        {
            pins = Random.Range(4, 6);
        }

        Debug.Log("pins: " + pins);
        return pins;
    }

    public void GenPinLength()
    {
        for (int i = 0; i < pinsInLock; i++)
        {
            // Float Random.Range includes both ends, so each length lies from 0.6 to 0.8.
            pinLengths.Add(Random.Range(0.6f, 0.8f));
        }
    }

    public void GenLock(int reset)
    {
        if (reset == 0)
        {
            // Only a fresh lock clears these lists and serration fields; a restart keeps them.
            spoolPinLocations = new List<int>();
             serratedPinLocations = new List<int>();
            cutawayCore.serratedPinVectors = new List<Vector3>();
	    cutawayCore.serrations = 0;
            serratedPin.hasSet = false;
            serratedPin.hasMoved = false;
            cutawayCore.serratedRotate = 0;
            if(m_Dropdown.value == 1){
                // Random.Range(0, 2) gives 0 or 1. When positive, one slot from 1 to pinsInLock -
                // 1 is added, so the last pin is never picked. The serrated branch below likewise
                // adds at most one slot.
                spoolPinCount = Random.Range(0, 2);
                if(spoolPinCount > 0){
                    spoolPinLocations.Add(Random.Range(1,pinsInLock));
                }
            }
            
            else if(m_Dropdown.value == 2){
                serratedPinCount = Random.Range(0, 3);
                if(serratedPinCount > 0){
                    serratedPinLocations.Add(Random.Range(1, pinsInLock));
                }
            }
        }
        if (removeTensionTool == true)
        {
            tensiontool.resetTensionTool();

        }
        // Walks slots 6 down to 1. Slots above pinsInLock lose all four pin objects.
        for (int i = 6; i > 0; i--)
        {
            if (i > pinsInLock)
            {
                driverP = GameObject.Find("driverPin" + i);
                keyP = GameObject.Find("keyPin" + i);
                spoolP = GameObject.Find("spoolPin" + i);
                serratedP = GameObject.Find("serratedPin" + i);
                driverP.SetActive(false);
                keyP.SetActive(false);
                spoolP.SetActive(false);
                serratedP.SetActive(false);
            }

            if (i <= pinsInLock)
            {
                // Spool wins over serrated if both lists hold i. Only the chosen upper pin is left
                // active.
                if(spoolPinLocations.Contains(i)) {
                    driverP = GameObject.Find("driverPin" + i);

                    driverP.SetActive(false);
                    serratedP = GameObject.Find("serratedPin" + i);
                    serratedP.SetActive(false);
                    driverPins.Insert(0,"spoolPin");

                }

                  else if(serratedPinLocations.Contains(i)) {
                     driverP = GameObject.Find("driverPin" + i);
                    driverP.SetActive(false);
                    spoolP = GameObject.Find("spoolPin" + i);
                    spoolP.SetActive(false);
                    driverPins.Insert(0, "serratedPin");

                }

                else
                {
                    spoolP = GameObject.Find("spoolPin" + i);
                    spoolP.SetActive(false);
                    serratedP = GameObject.Find("serratedPin" + i);
                    serratedP.SetActive(false);
                    driverPins.Insert(0, "driverPin");
                }
                
                keyP = GameObject.Find("keyPin" + i);

                // localScale is a struct, so the copy is edited and assigned back. For example,
                // pin 2 gets pinLengths[1].
                var heightScale = keyP.transform.localScale;
                heightScale.z = pinLengths[i - 1];
                keyP.transform.localScale = heightScale;
            }
        }

    }


    public void Quit()
    {
        Application.Quit();
    }
}
