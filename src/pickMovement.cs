/*
 * Lets the player drag the pick with the mouse or a single touch, moving its Rigidbody across a
 * plane at a fixed depth in front of the main camera. Update sorts the pick's position against
 * fixed bounds into the shared static flags canMoveX and canMoveY. OnMouseDown records where the
 * grab started and the offset from the cursor. OnMouseDrag moves the pick freely only while both
 * flags are zero; otherwise it accepts only cursor moves that bring the pick back toward range.
 * OnMouseUp snaps the pick back to where the press started and clears the flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class pickMovement : MonoBehaviour
{
    /// <summary>
    /// Bounds in world units: y must stay within [2, 13] and x at or below -3; there is no lower x
    /// bound.
    /// </summary>
    private float maxPickY = 13;
    private float maxPickX = -3;
    private float minPickY = 2;

    
    private Vector3 oPosition;
    private Vector3 position;

    /// <summary>
    /// Set to 1 on a press and never cleared in this class; shearLine.OnTriggerEnter sets no pins
    /// until it is 1.
    /// </summary>
    public static int pickMoved;
    public static bool isPickMoving = false;
    public static bool isPickTouched = false;

    public static int canMoveX = 0;
    public static int canMoveY = 0;

    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 origin;
    /// <summary>
    /// Screen point of the last applied move; the out-of-range drag branches compare the mouse
    /// against it.
    /// </summary>
    private Vector3 curScreenPoint;
    private Vector3 curPosition;
    public Vector3 oldPosition;

    public Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Input.multiTouchEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        //maybe use bounds when not on hand device
        if (rb.position.y > maxPickY)
        {
            // 1 means above maxPickY, -1 below minPickY, 0 in range.
            canMoveY = 1;
        }
        else
        {
            if (rb.position.y < minPickY)
            {
                canMoveY = -1;
            }
            else
            {
                canMoveY = 0;
            }

        }
        if (rb.position.x > maxPickX)
        {
            // 1 means x is right of maxPickX; there is no state for being too far left.
            canMoveX = 1;
        }
        else
        {
            canMoveX = 0;
        }
    }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Forces the drag plane 50 units in front of the camera, ignoring the pick's own depth, so
        // ScreenToWorldPoint maps the cursor onto that plane.
        screenPoint.z = 50; //have to adjust if canvas moved in x

        origin = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // Keeps the grab point under the cursor: with the pick at (0,5) and the cursor mapping to
        // (1,4), offset is (-1,1), so the pick never jumps to centre on the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        pickMoved = 1;
        isPickTouched = true;

        oldPosition = gameObject.transform.position;
    }

    void OnMouseDrag()
    {
        // Y is tested before X below, so a pick both above maxPickY and right of maxPickX obeys
        // only the Y rule.
        if (canMoveY == 0 && canMoveX == 0)
        {
            isPickMoving = true;
            Transform pivTransform = gameObject.transform.Find("pickPivot");
            curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            curPosition.z = gameObject.transform.position.z;
            rb.MovePosition(curPosition);
            // Requires a child named "pickPivot"; the centre of mass is moved there so physics
            // turns the pick about that point.
            rb.centerOfMass = pivTransform.localPosition;
            
            
            isPickMoving = false;
        }
        else if (canMoveY > 0)
        {
            // Example: with curScreenPoint.y at 400, a mouse at 380 moves the pick down while 420
            // is ignored.
            if (Input.mousePosition.y < curScreenPoint.y) // current pos higher than mouse pos - moves pick down canvas
            {
                curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                rb.MovePosition(curPosition);
            }
        }
        else if (canMoveY < 0)
        {
            if (Input.mousePosition.y > curScreenPoint.y) //same as above - use with device
            {
                curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                rb.MovePosition(curPosition);
            }
        }
        else if (canMoveX > 0)
        {
            // The pick is right of -3 here, so only leftward cursor moves are applied.
            if (Input.mousePosition.x < curScreenPoint.x)
            {
                curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                curPosition.z = gameObject.transform.position.z;
                rb.MovePosition(curPosition);
            }
        }

    }
    
    void OnMouseUp()
    {
        // Sets the transform directly rather than the Rigidbody, returning the pick to where this
        // press began.
        transform.position = origin;        
        isPickMoving = false;
        isPickTouched = false;
        canMoveX = 0;
        canMoveY = 0;
    }
}
