using UnityEngine;

public class bodyBottom : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collision at all re-enables the bible cap collider.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        bibleCap.EnableCollision();
    }
}
