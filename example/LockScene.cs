/*
 * Creates every object of the lock scene in a fixed order, giving each its position and components
 * and wiring the inspector fields that point at other objects and controls. Engine.RunFrame calls
 * Build when the scene loads, after clearing the old objects, so each load makes fresh instances.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the lock scene as the editor would have saved it: objects, components, inspector fields, positions, tags.
/// </summary>
public static class LockScene
{
    /// <summary>
    /// The Engine stub calls Start in the order behaviours were added, so lockBody's Start runs
    /// first and success's runs last.
    /// </summary>
    public static void Build()
    {
        var body = Make("lockBody", 0, 0, 0, typeof(lockBody)).GetComponent<lockBody>();
        Make("Main Camera", 0, 0, 0, typeof(Camera));
        Make("cutawayCore", 0, 12, 0, typeof(cutawayCore));
        Make("coreCollider", 0, 10, 0, typeof(BoxCollider));
        var tool = Make("tensiontool", 0, 15, 0, typeof(tensiontool), typeof(Rigidbody), typeof(BoxCollider));
        tool.GetComponent<tensiontool>().m_tensiontool = tool;
        Make("tensionCollider", 0, 15, 0, typeof(BoxCollider));
        var pick = Make("hookpick", -10, 5, 0, typeof(pickMovement), typeof(Rigidbody), typeof(BoxCollider));
        // The parent is set after the object is placed, so it keeps (-14, 5, 0), four units left
        // of the pick, and moves with the pick from then on.
        Make("pickPivot", -14, 5, 0).transform.parent = pick.transform;
        Make("ghostPick", -10, 5, 2, typeof(ghostPickMovement), typeof(Rigidbody), typeof(BoxCollider));
        Make("bibleCap", 6, 30, 0, typeof(bibleCap), typeof(Rigidbody), typeof(BoxCollider));
        Make("bodyBottom", 6, 0, 0, typeof(bodyBottom), typeof(BoxCollider));
        Make("shearLine", 6, 5, 0, typeof(shearLine), typeof(BoxCollider));
        Make("overset", 6, 8, 0, typeof(overset), typeof(BoxCollider));
        Make("serratedPinCatch", 6, 7, 0, typeof(serratedPinCatch), typeof(BoxCollider));
        for (int i = 1; i <= 6; i++)
        {
            // Six of each pin kind stand at x = 2, 4 ... 12. Key pins sit at y 3 and the other
            // three kinds share y 6. Only key pins get the keyPin tag and a Renderer.
            Make("keyPin" + i, 2 * i, 3, 0, typeof(keyPin), typeof(Rigidbody), typeof(MeshCollider), typeof(Renderer)).tag = "keyPin";
            Make("driverPin" + i, 2 * i, 6, 0, typeof(driverPin), typeof(Rigidbody), typeof(CapsuleCollider));
            Make("spoolPin" + i, 2 * i, 6, 0, typeof(spoolPin), typeof(Rigidbody), typeof(CapsuleCollider));
            Make("serratedPin" + i, 2 * i, 6, 0, typeof(serratedPin), typeof(Rigidbody), typeof(CapsuleCollider), typeof(BoxCollider));
        }
        var slider = Make("tensionSlider", 0, 0, 0, typeof(Slider), typeof(tensionSlider));
        // minValue stays 0, so slider values sent by the host clamp to 0 to 100.
        slider.GetComponent<Slider>().maxValue = 100;
        var tension = slider.GetComponent<tensionSlider>();
        tension.m_slider = slider.GetComponent<Slider>();
        tension.m_input = Make("tensionInput", 0, 0, 0, typeof(InputField)).GetComponent<InputField>();
        tension.m_toggle = Make("tensionToggle", 0, 0, 0, typeof(Toggle)).GetComponent<Toggle>();
        body.newButton = Make("newButton", 0, 0, 0, typeof(Button)).GetComponent<Button>();
        body.newButton.interactable = false;
        body.restartButton = Make("restartButton", 0, 0, 0, typeof(Button)).GetComponent<Button>();
        body.quitButton = Make("quitButton", 0, 0, 0, typeof(Button)).GetComponent<Button>();
        var reset = Make("resetButton", 0, 0, 0, typeof(Button), typeof(resetButton));
        reset.GetComponent<resetButton>().yourButton = reset.GetComponent<Button>();
        var difficulty = Make("difficulty", 0, 0, 0, typeof(Dropdown), typeof(dropdowns));
        difficulty.GetComponent<dropdowns>().mydropdown = body.m_Dropdown = difficulty.GetComponent<Dropdown>();
        Make("success", 0, 0, 0, typeof(success));
    }

    static GameObject Make(string name, float x, float y, float z, params Type[] components)
    {
        // The GameObject constructor adds the Transform and registers the object with the loaded
        // scene, so components lists only the rest.
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        foreach (Type type in components) o.AddComponent(type);
        return o;
    }
}
