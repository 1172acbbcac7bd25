/*
 * Offers a public call that destroys the GameObject this component sits on, children included.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void CoinDes()
    {
        Destroy(gameObject);
    }
}
