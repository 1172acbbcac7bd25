using UnityEngine;

/// <summary>
/// Sways the waiting knife from side to side, a sine of the game clock around where it started, so
/// where a throw lands depends on when the player taps.
/// </summary>
public class TrignometricMovement : MonoBehaviour
{
    public float Amplitude = 2f;
    public float Frequency = 0.5f;
    private float startX;

    void Awake()
    {
        startX = transform.localPosition.x;
    }

    void Update()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(startX + Amplitude * Mathf.Sin(2 * Mathf.PI * Frequency * Time.time), pos.y, pos.z);
    }
}
