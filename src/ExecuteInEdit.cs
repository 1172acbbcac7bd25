/*
 * Every frame, even in the editor, places each child 5 units left of the one before it at height
 * 1.8 and names it FruitContainer plus its index, while child 0 stays put as the anchor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExecuteInEdit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 1;i<transform.childCount;i++) {
            transform.GetChild(i).position = new Vector3(transform.GetChild(i-1).position.x-5f,1.8f,0);
            transform.GetChild(i).name = "FruitContainer"+i;
        }
    }
}
