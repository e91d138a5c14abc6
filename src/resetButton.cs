/*
 * Reloads the active scene by name when the assigned button is clicked, so scene objects start
 * over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class resetButton : MonoBehaviour
{
    public Button yourButton;

    void Start()
    {
        Button ResetBtn = yourButton.GetComponent<Button>();
        ResetBtn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        Scene scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }

}
