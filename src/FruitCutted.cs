/*
 * After a 0.2 s delay, lets a cut piece fall freely with no drag and turns its collider into a
 * trigger so it passes through other bodies.
 */
using UnityEngine;

public class FruitCutted : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("MoveToMixer",0.2f);
    }
    void MoveToMixer()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0.98f;
        GetComponent<Rigidbody2D>().drag = 0;
        GetComponent<Collider2D>().isTrigger = true;
        GetComponent<Collider2D>().isTrigger = true;
    }
}
