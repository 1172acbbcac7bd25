/*
 * Spins an object about one chosen local axis every frame. Unlocked, it rotates from its current
 * orientation by 360 degrees per second times Speed. Locked, it overwrites localRotation with the
 * Euler angles X, Y and Z and steps the chosen one by Speed degrees per frame, so its rate depends
 * on the frame rate.
 */
using UnityEngine;

/// <summary>
/// 不锁定则从当前位置开始旋转
/// </summary>
public class RotateAni : MonoBehaviour
{
    [Header("旋转方向")]
    public RotateDir _RotateDir;
    public enum RotateDir
    {
        X, Y, Z
    }
    //是否是锁住坐标
    [Header("是否锁死并初始其他轴")]
    public bool isDeadLock;

    //自转速度
    [Header("速度")]
    [Range(-10, 10)]
    public float Speed = 1;

    [Header("其他轴的初始不变值")]
    public float X;
    public float Y;
    public float Z;

    private Vector3 rotValues;


    // Start is called before the first frame update
    void Start()
    {
        switch (_RotateDir)
        {
            case RotateDir.X:
                // A full 360 on the chosen axis, scaled by deltaTime in Update, gives one turn per
                // second at Speed 1.
                rotValues = new Vector3(360, 0, 0);
                break;

            case RotateDir.Y:
                rotValues = new Vector3(0, 360, 0);
                break;

            case RotateDir.Z:
                rotValues = new Vector3(0, 0, 360);
                break;

            default:
                rotValues = new Vector3(360, 0, 0);
                break;
        }
        Y = transform.localEulerAngles.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDeadLock)
        {
            switch (_RotateDir)
            {
                case RotateDir.X:
                    X += Speed;
                    // X and Z wrap from above 360 back to 0. Y decreases and wraps below -360, so
                    // at a positive Speed the Y axis turns the opposite way.
                    if (X > 360) X = 0;
                    break;
                case RotateDir.Y:
                    Y -= Speed;
                    if (Y < -360) Y = 0;
                    break;
                case RotateDir.Z:
                    Z += Speed;
                    if (Z > 360) Z = 0;
                    break;
                default:
                    X += Speed;
                    break;
            }
            transform.localRotation = Quaternion.Euler(new Vector3(X, Y, Z));
        }
        else
            transform.Rotate(rotValues * Time.deltaTime * Speed);
    }
}
