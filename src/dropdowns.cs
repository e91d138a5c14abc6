using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class dropdowns : MonoBehaviour
{

    public Dropdown mydropdown;
    /// <summary>
    /// Static so the choice outlives scene reloads; lockBody.Start copies it back into its
    /// dropdown.
    /// </summary>
    public static int ddValue;

    // Start is called before the first frame update
    void Start()
    {
        mydropdown.onValueChanged.AddListener((value) => { selectvalue(mydropdown); }); // to update when a new value is selected
    }

    void selectvalue(Dropdown dropdown)
    {
        ddValue = dropdown.value;
    }

    void Update()
    {

    }
}
