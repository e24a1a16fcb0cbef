/*
 * Steps an object through a serialized list of local Euler angles, one entry per Change_Rotation
 * call.
 */
using UnityEngine;
using GameDataEditor;

public class ToggleRotation : MonoBehaviour
{
    //オブジェクト
    public GameObject target_object;

    //回転状態
    public int roll_state { get; set; }

    //プレーン(前c)
    //後ろ(b)
    //左(l)
    //右(r)
    //180前後(w)
    //回数(0)
    [SerializeField]
    private Vector3[] change_rotation;

    public void Change_Rotation()
    {
        // Wraps around: with three entries, roll_state goes 1, 2, 0, 1, so the first call from 0
        // shows entry 1.
        if (roll_state == change_rotation.Length - 1)
        {
            roll_state = 0;
        }
        else
        {
            roll_state += 1;
        }
        //オブジェクトが無かったら、ターゲットが自分
        if (target_object == null)
        {
            this.transform.localEulerAngles = change_rotation[roll_state];
        }
        else
        {
            target_object.transform.localEulerAngles = change_rotation[roll_state];
        }
    }
}
