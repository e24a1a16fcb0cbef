/*
 * On each left-button press, moves one shared effect object to the pressed point and restarts its
 * particles. Clear before Play drops any particles left from earlier presses.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
    //タッチコンポーネント
    public Camera camera;
    //生成エフェクト
    public GameObject effect;

    void Update()
    {
        //マウスが押された時だけ
        if (Input.GetMouseButtonDown(0))
        {
            //エフェクトの配置
            effect.transform.position = camera.ScreenToWorldPoint(Input.mousePosition);
            EffectParticle();
        }
        else if (Input.GetMouseButtonUp(0))
        {

        }
    }

    //エフェクトの表示を行うメソッド
    void EffectParticle()
    {
        effect.GetComponent<ParticleSystem>().Clear();
        effect.GetComponent<ParticleSystem>().Play();
    }
}
