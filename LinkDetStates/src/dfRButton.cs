/*
 * Keeps the latest press state in a static flag shared by all instances.
 */
using UnityEngine;

public class dfRButton : MonoBehaviour {

    public static bool Pressed = false;
    void OnPress(bool isPressed)
    {
        Pressed = isPressed; 
    }
}
