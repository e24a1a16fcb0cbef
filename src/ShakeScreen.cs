using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//===============================================
//画面ゆらし
//===============================================
[RequireComponent(typeof(TweenPosition))]
public class ShakeScreen : MonoBehaviour
{
    //tween機能
    private TweenPosition tween;

    //初期位置
    private Vector3 init_position;

    //ゆれの量
    public Vector3 shake_position;

    //初期化メソッド
    public void Init()
    {
        //tweenがなければ自動追加
        if (this.GetComponent<TweenPosition>() == null) this.gameObject.AddComponent<TweenPosition>();

        //tweenを設定
        tween = this.GetComponent<TweenPosition>();
        //初期位置を設定
        init_position = this.transform.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        // Init also runs from Start, so calling it earlier is safe; it rereads the current
        // localPosition as the rest point each time it runs.
        Init();
    }

    //揺らし開始メソッド
    //time - shake time
    //speed - tween speed
    public IEnumerator ShakeStart(float time, float speed)
    {
        SetShakeTween(speed);
        tween.ResetToBeginning();
        tween.PlayForward();
        //指定時間経つと自然に止まる
        float counter = 0;
        // The 0.001 margin lets a time that is an exact sum of frame deltas end without waiting
        // one more frame.
        while (counter < time - 0.001f)
        {
            counter += Time.deltaTime;
            yield return null;
        }
        //スタイルを還元に変更
        tween.style = UITweener.Style.Once;
        // Waits while the tween plays; with Once it stops, and is disabled, at the end of this pass.
        while (tween.enabled)
        {
            yield return null;
        }
    }

    //揺らされる時の値を設定
    void SetShakeTween(float set_speed)
    {
        tween.from = init_position;
        // The shake moves between the rest point and rest plus shake_position, so a zero
        // shake_position means no visible movement.
        tween.to = init_position + shake_position;
        tween.duration = set_speed;
        tween.style = UITweener.Style.Loop;
    }

}
