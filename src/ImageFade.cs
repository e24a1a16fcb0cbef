/*
 * Coroutines that move alpha linearly between 1 and 0 over the given seconds. The object is
 * switched on before a fade-in and off after a fade-out. When the loop ends, alpha is set to the
 * exact end value.
 */
using System.Collections;
using UnityEngine;

//===============================================
//画像（ツールバー・黒い幕）のフェード
//===============================================
public class ImageFade : MonoBehaviour
{
    //今の不透明度
    public float alpha = 1f;

    //表示してフェードイン
    public IEnumerator FadeStart(float time = 0.5f)
    {
        gameObject.SetActive(true);
        yield return Fade(0f, 1f, time);
    }

    //フェードアウトして非表示
    public IEnumerator FadeReverse(float time = 0.5f)
    {
        yield return Fade(1f, 0f, time);
        gameObject.SetActive(false);
    }

    private IEnumerator Fade(float from, float to, float time)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            alpha = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        alpha = to;
    }
}
