/*
 * Scales one endless camera shake by how close Player is to this object.
 */
using UnityEngine;
using EZCameraShake;
public class ShakeByDistance : MonoBehaviour
{
    public GameObject Player;
    public float Distance = 10f;
    private CameraShakeInstance _shakeInstance;

    void Start() {
        // this shake will be continuous
        _shakeInstance = CameraShaker.Instance.StartShake(2f,14,0f);
    }

    void Update() {
        float dist = Vector3.Distance(Player.transform.position, transform.position);
        // Linear falloff: dist 5 with Distance 10 gives 0.5, and Distance or farther gives 0.
        _shakeInstance.ScaleMagnitude = 1-Mathf.Clamp01((dist / Distance));
    }

    void OnDisable() {
        // a disabled or destroyed object leaves the camera still; Update scales it again once enabled
        if (_shakeInstance != null) _shakeInstance.ScaleMagnitude = 0;
    }
}
