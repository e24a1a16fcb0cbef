/*
 * Diagonal is sqrt(w² + h²) in pixels over dpi: 1536x2048 at 264 dpi gives 2560 / 264 ≈ 9.7, so a
 * tablet.
 */
using UnityEngine;

//===============================================
//端末の情報
//===============================================
public static class DeviceInfo
{
    //画面の対角が 7 インチ以上ならタブレット
    public static bool IsTablet
    {
        get { return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi >= 7f; }
    }
}
