/*
 * Holds a whole-screen alpha: Init sets it to 0, and FadeOut raises it linearly to 1 over the
 * given seconds, ending at exactly 1.
 */
using System.Collections;
using UnityEngine;

//===============================================
//タイトルの画面全体のフェード
//===============================================
public class UI_Fade : MonoBehaviour
{
    //今の不透明度
    public float alpha;

    //透明から始める
    public void Init()
    {
        alpha = 0f;
    }

    //黒くフェードアウト
    public IEnumerator FadeOut(float time)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            alpha = t / time;
            yield return null;
        }
        alpha = 1f;
    }
}
