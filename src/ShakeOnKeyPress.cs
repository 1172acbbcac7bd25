/*
 * Fires a single fading camera shake each time Left Shift is pressed.
 */
using UnityEngine;
using EZCameraShake;
public class ShakeOnKeyPress : MonoBehaviour
{
    // shake variables
    public float Magnitude = 2f;
    public float Roughness = 10f;
    public float FadeOutTime = 5f;
	
    void Update () {
       // your shake call
       if(Input.GetKeyDown(KeyCode.LeftShift)) {
           // A zero fade-in makes the shake start at full Magnitude at once.
           CameraShaker.Instance.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
       }
    }
}
