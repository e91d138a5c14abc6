using UnityEngine;

public class spoolPin : MonoBehaviour
{
    public static float spoolYOrig;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
