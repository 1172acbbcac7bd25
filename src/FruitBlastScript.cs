/*
 * Slices a swinging fruit when a knife touches it during a throw. The score grows by the knife's
 * running hit count. The four prepared children become flying halves, a splash and score text, and
 * the cut counts toward GameManager's group total. Once the whole group is cut, the knife is
 * locked and GameManager is asked for the next group, through level progress or a timed call.
 */
using UnityEngine;
using UnityEngine.UI;
public class FruitBlastScript : MonoBehaviour
{
    HingeJoint2D hinge;
    public JointMotor2D mot;
    [SerializeField]
    float[] RotSpeed;
    private GameManager gm;
    private bool TriggerEnter;
    
    // Start is called before the first frame update
    void Start()
    {
        hinge = GetComponent<HingeJoint2D>();
        mot = hinge.motor;
        mot.motorSpeed = Random.Range(100, -100);
        // JointMotor2D is a struct, so the edited copy must be assigned back for the random spin
        // speed to take effect.
        GetComponent<HingeJoint2D>().motor = mot;
        gm = GameObject.FindObjectOfType<GameManager>();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Knife") {
            // A fruit scores only once, even if the knife's collider enters it again.
            if (TriggerEnter)
                return;
            
            if (gm==null) {
                gm = UiManager.This.gameInfoUi.gm;
            }
            // Hits count only while GameManager's isFire is set.
            if(!gm.isFire)
                return;
            TriggerEnter = true;
            // Each new fruit is worth the knife's raised count: cutting three in a row scores 1, 2
            // and 3, which makes 6 in all.
            col.GetComponent<KnifeScript>().FruitsDes++;
            transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "+"+col.GetComponent<KnifeScript>().FruitsDes.ToString();

            gm.ScoreCount +=col.GetComponent<KnifeScript>().FruitsDes;
            UiManager.This.gameInfoUi.UpdateMyScore(col.GetComponent<KnifeScript>().FruitsDes);   
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            Destroy(transform.GetChild(0).gameObject,2f);
            Destroy(transform.GetChild(3).gameObject,2f);
            transform.GetChild(1).GetComponent<Rigidbody2D>().AddForce(Vector3.up*200f);
            transform.GetChild(2).GetComponent<Rigidbody2D>().AddForce(Vector3.up*200f);
            transform.GetChild(1).GetComponent<Rigidbody2D>().AddForce(Vector3.right*500);
            transform.GetChild(2).GetComponent<Rigidbody2D>().AddForce(Vector3.left*500);
            transform.GetChild(1).GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500,500));
            transform.GetChild(2).GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500,500));
            transform.GetChild(0).eulerAngles=Vector3.zero;
            transform.GetChild(1).eulerAngles=Vector3.zero;
            transform.GetChild(2).eulerAngles=Vector3.zero;
            transform.GetChild(3).eulerAngles=Vector3.zero;
            // Detaching from index 3 down to 0 keeps the lower indices valid, since each
            // SetParent(null) shrinks the child list.
            transform.GetChild(3).SetParent(null);
            transform.GetChild(2).SetParent(null);
            transform.GetChild(1).SetParent(null);
            transform.GetChild(0).SetParent(null);
            // Splash2 must be a further child that is still attached after the four above have
            // left.
            transform.Find("Splash2").gameObject.SetActive(true);
            gm.FruitCount++;

            // When every child of the active group has been cut, the counter resets and the knife
            // stays locked until FruitDesIns unlocks it.
            if (gm.TotalFruit == gm.FruitCount) {
                GameObject.FindObjectOfType<KnifeScript>().cantPlay = true;
                gm.FruitCount = 0;
                if (GameContral.This.gameType == GameType.NewFiled) {
                    gm.LevelProgress(()=> {
                        gm.FruitDesIns();
                    },null);
                } else {
                    Timer.StartSchedule(this, UserData.gameInfo.FruitDesInsTime, () => {
                        gm.FruitDesIns();
                    }, "FruitDesIns",false);
                }
            }
        }

    }
}
