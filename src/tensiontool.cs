/*
 * Drags the tension tool sideways only, keeping its height and depth fixed. Update turns the
 * tool's Rigidbody position into four static direction flags. OnMouseDrag moves the tool freely
 * only while all four are true; otherwise it accepts only cursor moves back in an allowed
 * direction. IsLockTensioned, read by shearLine and tensionSlider, treats the tool as inserted
 * once its x passes 6. Update also resets the lock when tension was applied and the tool is then
 * withdrawn.
 */
using UnityEngine;

public class tensiontool : MonoBehaviour
{
    public GameObject m_tensiontool;
    /// <summary>
    /// Static so IsLockTensioned can read it; with several instances, the last Start to run sets
    /// it.
    /// </summary>
    public static Rigidbody rb;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 origin;
    private Vector3 curScreenPoint;
    private Vector3 curPosition;
    /// <summary>
    /// Allowed box: x in [-1, 7.5] and y in [14.78, 17].
    /// </summary>
    private float maxToolY = 17f;
    private float maxToolX = 7.5f;
    private float minToolY = 14.78f;
    private float minToolX = -1f;
    public static bool canMoveXLeft = true;
    public static bool canMoveXRight = true;
    public static bool canMoveYUp = true;
    public static bool canMoveYDown = true;

    // Start is called before the first frame update
    void Start()
    {
        rb = m_tensiontool.GetComponent<Rigidbody>();
        Input.multiTouchEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        //maybe use bounds when not on hand device
        if (rb.position.y > maxToolY)
        {
            // These flags latch: canMoveYUp becomes true again only when y returns inside the
            // range, and this branch leaves canMoveYDown as it was.
            canMoveYUp = false;
        }
        else
        {
            if (rb.position.y < minToolY)
            {
                canMoveYDown = false;
            }
            else
            {
                canMoveYUp = true;
                canMoveYDown = true;
            }

        }

        if (rb.position.x > maxToolX)
        {
            canMoveXRight = false;
        }
        else
        {
            if (rb.position.x < minToolX)
            {
                // Past the left bound, only leftward motion is barred.
                canMoveXLeft = false;
                canMoveXRight = true;
            }
            else
            {
                canMoveXRight = true;
                canMoveXLeft = true;
            }
        }

        //if no tension applied (wasTension from tension slider), restart the binding process
        if(tensionSlider.wasTension && !IsLockTensioned())
        {
            // Fires when the slider had recorded tension and the tool's x is 6 or less; clearing
            // wasTension first makes it fire once per withdrawal.
            tensionSlider.wasTension = false;
            tensionSlider.currentTension = 0;
            lockBody.removeTensionTool = false;
            lockBody.ResetLock();
        }
    }

    public void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        screenPoint.z = 50; //have to adjust if canvas moved in x
        // A fixed screen y of 100 makes the vertical mouse position irrelevant to the drag.
        screenPoint.y = 100f;

        origin = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));

    }

    public void OnMouseDrag()
    {
        if (canMoveYUp && canMoveYDown && canMoveXLeft && canMoveXRight)
        {
            curScreenPoint = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
            curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            curPosition.z = gameObject.transform.position.z;
            // Pinning y to the current height makes every move purely horizontal.
            curPosition.y = gameObject.transform.position.y;
            rb.MovePosition(curPosition);
        }
        else if (!canMoveYUp)
        {
            // curScreenPoint.y is always 100 after a move, so this accepts moves only while the
            // mouse is below 100 pixels.
            if (Input.mousePosition.y < curScreenPoint.y) // current pos higher than mouse pos - moves pick down canvas
            {
                curScreenPoint = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                curPosition.y = gameObject.transform.position.y;
                rb.MovePosition(curPosition);
            }
        }
        else if (!canMoveYDown)
        {
            if (Input.mousePosition.y > curScreenPoint.y) //same as above - use with device
            {
                curScreenPoint = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                curPosition.y = gameObject.transform.position.y;
                rb.MovePosition(curPosition);
            }
        }
        else if (!canMoveXRight)
        {
            // go left
            if (Input.mousePosition.x < curScreenPoint.x)
            {
                // Reached past x 7.5; each accepted move updates the reference x, so the tool
                // follows the cursor back leftwards.
                curScreenPoint = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                curPosition.y = gameObject.transform.position.y;
                rb.MovePosition(curPosition);
            }
        }
        else if (!canMoveXLeft)
        {
            // go right
            if (Input.mousePosition.x > curScreenPoint.x)
            {
                curScreenPoint = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                curPosition.y = gameObject.transform.position.y;
                rb.MovePosition(curPosition);
            }
        }
    }

    /// <summary>
    /// Strict: x of 6 is not tensioned but 6.5 is, so the free drag zone (6, 7.5] counts as
    /// inserted.
    /// </summary>
    public static bool IsLockTensioned()
    {
        if (rb.position.x > 6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears only the slider's static state; the tool's position and the lock are left alone.
    /// </summary>
    public static void resetTensionTool()
    {
        tensionSlider.wasTension = false;
        tensionSlider.currentTension = 0;
    }


    
}
