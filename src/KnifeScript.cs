using UnityEngine;

/// <summary>
/// The thrown knife (and the shuriken prop's stars). A tap while the match plays throws it: the hit
/// count FruitsDes restarts, GameManager.isFire lets fruits count hits, and the knife flies up; once
/// it has left the top, isFire is cleared and the knife returns to its start. cantPlay locks it
/// between fruit groups. A throw that cuts fruit right after one that did raises the combo count
/// GameManager.ljTimes and shows it; one that cuts nothing ends it. A shuriken flies with one throw, then is put away.
/// </summary>
public class KnifeScript : MonoBehaviour
{
    public int FruitsDes;
    public bool cantPlay;
    public float Speed = 20f;
    public float TopY = 6f;
    private Vector3 startPos;
    private bool isFlying;
    private GameManager gm;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    void Start()
    {
        KnifeSpriteChange();
    }

    void Update()
    {
        if (!isFlying)
        {
            if (Input.GetMouseButtonDown(0) && GameContral.This.gameState == GameState.Playing && !cantPlay)
            {
                gm = UiManager.This.gameInfoUi.gm;
                FruitsDes = 0;
                gm.isFire = true;
                isFlying = true;
                SetSway(false);
            }
            return;
        }
        transform.position += Vector3.up * Speed * Time.deltaTime;
        if (transform.position.y > TopY)
        {
            gm.isFire = false;
            isFlying = false;
            transform.localPosition = startPos;
            SetSway(true);
            if (transform.parent == UiManager.This.gameInfoUi.shurikenParent)
                gameObject.SetActive(false);
            else if (FruitsDes == 0)
                gm.ljTimes = 0;
            else if (++gm.ljTimes > 1)
                UiManager.This.gameInfoUi.ShowLj(gm.ljTimes);
        }
    }

    void SetSway(bool on)
    {
        TrignometricMovement sway = GetComponent<TrignometricMovement>();
        if (sway != null)
            sway.enabled = on;
    }

    public void KnifeSpriteChange()
    {
        GetComponent<SpriteRenderer>().sprite = ResourcesLoad.Load<Sprite>("Knifes/knife" + ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsImagePath);
    }
}
