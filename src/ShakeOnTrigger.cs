/*
 * Holds one camera shake that fades in while a Player-tagged collider is inside this trigger and
 * fades out once it leaves.
 */
using UnityEngine;
using EZCameraShake;
public class ShakeOnTrigger : MonoBehaviour
{
    private CameraShakeInstance _shakeInstance;
    void Start() {
        _shakeInstance = CameraShaker.Instance.StartShake(2f,15f,2);
        // A zero-time fade-out silences the shake at once, so nothing shakes until the player
        // enters; the silent shake is kept for that fade-in.
        _shakeInstance.StartFadeOut(0);
        _shakeInstance.DeleteOnInactive=false;
    }

    void OnTriggerEnter(Collider c) {
        // check if the player has entered the trigger
        if(c.CompareTag("Player")){
            _shakeInstance.StartFadeIn(1f);
        }
    }

    void OnTriggerExit(Collider c) {
        // check if the player has exited the trigger
        if(c.CompareTag("Player")){
            _shakeInstance.StartFadeOut(3);
        }
    }
}
