/*
 * Steps target_object through a list of local Euler angles like ToggleRotation, but animates each
 * step with the target's TweenRotation. It turns the target's Collider off for the tween's
 * duration so taps don't reach it mid-turn. target_object must be assigned and must carry both
 * components.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class ToggleRotation_Anime : MonoBehaviour
{
    //計算用
    public int pre_roll_state;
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
        //プレ―に現在の回転数を保存
        pre_roll_state = roll_state;

        if (roll_state == change_rotation.Length - 1)
        {
            roll_state = 0;
            StartCoroutine(Rotate_Animation_zero());
        }
        else
        {
            roll_state += 1;

            StartCoroutine(Rotate_Animation());
        }


    }

    private IEnumerator Rotate_Animation()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _collider.enabled = false;

        //角度設定
        _tween.from = change_rotation[pre_roll_state];
        _tween.to = change_rotation[roll_state];

        _tween.ResetToBeginning();
        _tween.PlayForward();

        yield return new WaitForSeconds(_tween.duration);
        _collider.enabled = true;
    }

    /// <summary>
    /// Reads the live angles instead of the last list entry, so the wrap-around tween starts from
    /// wherever the object stands. Unity reports these angles in the 0–360 range.
    /// </summary>
    private IEnumerator Rotate_Animation_zero()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _collider.enabled = false;

        //角度設定
        _tween.from = target_object.transform.localEulerAngles;
        _tween.to = change_rotation[0];
        
       _tween.ResetToBeginning();
       _tween.PlayForward();

        yield return new WaitForSeconds(_tween.duration);
        _collider.enabled = true;
    }
}
