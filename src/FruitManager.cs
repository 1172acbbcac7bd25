using UnityEngine;
using DG.Tweening;

public class FruitManager : MonoBehaviour
{
    GameManager gm;
    //水果下坠位置
    float FruitPosY = 0.5F;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Cutted")
        {
            Destroy(col.gameObject, 0.02f);
        }

        if (col.gameObject.tag == "CuttedExtra")
        {
            Destroy(col.gameObject, 0.02f);
        }
    }
}
