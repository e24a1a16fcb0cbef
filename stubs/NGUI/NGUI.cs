// Stand-in for NGUI, the UI package: the tweens (UITweener, TweenAlpha/Position/Rotation/Scale/Color), which
// really tween on game time while enabled, as in NGUI; UILabel and UIInput; and UIButton, NGUI's button
// reduced to one On Click entry: a tap calls the method named on the target object, with its argument.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    float factor, direction = 1;

    void Update()
    {
        factor += direction * (duration > 0 ? Time.deltaTime / duration : 1);
        if (style == Style.Loop && (factor > 1 || factor < 0)) factor -= Mathf.Floor(factor);
        if (style == Style.PingPong && (factor > 1 || factor < 0)) { factor = factor > 1 ? 2 - factor : -factor; direction = -direction; }
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        if (style == Style.Once && (direction > 0 ? factor >= 1 : factor <= 0)) enabled = false;
    }

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }

    public void ResetToBeginning()
    {
        factor = direction < 0 ? 1 : 0;
        Sample(factor);
    }

    protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 0, to = 1, value;
    protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
    public Color from = new Color(1, 1, 1), to = new Color(1, 1, 1), value;
    protected override void Sample(float f) { value = Color.Lerp(from, to, f); }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIInput : MonoBehaviour
{
    string input_value = "";

    // The typed text, shown in the label beside it.
    public string value
    {
        get { return input_value; }
        set { input_value = value; if (GetComponent<UILabel>() != null) GetComponent<UILabel>().text = value; }
    }
}

public class UIButton : MonoBehaviour
{
    public GameObject target;
    public string method, arg;

    void OnMouseUpAsButton()
    {
        if (enabled) target.SendMessage(method, arg);
    }
}
