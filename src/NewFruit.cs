/*
 * Plays bursts of flying pieces when enabled and then removes itself. OnEnable schedules five or
 * six waves. Each wave spawns 10–14 random prefabs, alternating between InsPos1 (pushed right) and
 * InsPos2 (pushed left), and destroys each piece after 1.5 s. Two seconds after its spawns, the
 * last wave calls FruitDesIns through UiManager and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewFruit : MonoBehaviour
{
    //记录创建的碎块
    public List<GameObject> Prefabs = new List<GameObject>();
    //创建位置
    public Transform InsPos1;
    //创建位置
    public Transform InsPos2;
    void OnEnable()
    {
        // The integer Random.Range excludes its upper bound, so there are 5 or 6 waves. Start
        // times add up: with 5 waves and every gap at 2.5 s, they start at 1, 3.5, 6, 8.5 and 11
        // s. Only the last wave is flagged to destroy.
        int num = Random.Range(5, 7);
        float time = 1;
        for (int i = 0; i < num; i++)
        {
            if (i == (num - 1))
            {
                StartCoroutine(AddFruit(time,true));
            }
            else
            {
                StartCoroutine(AddFruit(time, false));
                time += Random.Range(2.3f, 2.8f);
            }
        }
    }
    IEnumerator AddFruit(float time,bool isDes=false)
    {
        // A realtime wait, so changing timeScale does not delay the waves.
        yield return new WaitForSecondsRealtime(time);
        int _num = Random.Range(10, 15);
        for (int i = 0; i < _num; i++)
        {
            // Prefabs must hold at least one entry, or index 0 is out of range.
            int index = Random.Range(0, Prefabs.Count);
            float _y = Random.Range(-3.5f, 6f);
            // With gravity off, a piece spawned at y ≤ 0 gets an upward impulse and one above 0
            // gets a downward one, so pieces head toward y = 0.
            if (i % 2 == 0)
            {
                var _o = Instantiate(Prefabs[index], new Vector3(InsPos1.position.x, _y, 0), Quaternion.identity, InsPos1);
                // Each prefab must carry a HingeJoint2D and a Rigidbody2D; disabling the joint
                // lets the Dynamic body fly free.
                _o.GetComponent<HingeJoint2D>().enabled = false;
                if (_y <= 0)
                {
                    _o.GetComponent<Rigidbody2D>().gravityScale = 0;
                    _o.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200,ForceMode2D.Impulse);
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 300, ForceMode2D.Impulse);
                }
                else
                {
                    _o.GetComponent<Rigidbody2D>().gravityScale = 0;
                    _o.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 200, ForceMode2D.Impulse);
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.down * 300, ForceMode2D.Impulse);
                }
                Destroy(_o, 1.5f);
            }
            else
            {
                var _o = Instantiate(Prefabs[index], new Vector3(InsPos2.position.x, _y, 0), Quaternion.identity, InsPos2);
                _o.GetComponent<HingeJoint2D>().enabled = false;
                if (_y <= 0)
                {
                    _o.GetComponent<Rigidbody2D>().gravityScale = 0;
                    _o.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200, ForceMode2D.Impulse);
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 300, ForceMode2D.Impulse);
                }
                else
                {
                    _o.GetComponent<Rigidbody2D>().gravityScale = 0;
                    _o.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 200, ForceMode2D.Impulse);
                    _o.GetComponent<Rigidbody2D>().AddForce(Vector3.down * 300, ForceMode2D.Impulse);
                }
                Destroy(_o, 1.5f);
            }
            
        }
        if (isDes)
        {
            yield return new WaitForSecondsRealtime(2);
            // By the end of this 2 s wait, every piece from this wave has already been destroyed
            // at 1.5 s.
            UnitySingleton<UiManager>.This.gameInfoUi.gm.FruitDesIns();
            Destroy(this.gameObject);
        }
    }
}
