/*
 * Keypad that appends each pressed digit to the entry. Once the entry is as long as code, it
 * compares the two, clears the entry and sends the ok or ng method name to target by SendMessage.
 * The entry lives in the input field's value when one is set.
 */
using UnityEngine;

//===============================================
//暗証番号のパッド：桁数がそろったらマネージャーの OK か NG のメソッドを呼ぶ
//===============================================
public class Gimmic_Tenkey : MonoBehaviour
{
    //正解の番号
    public string code;
    //結果を受け取るマネージャー
    public GameObject target;
    public string ok_method;
    public string ng_method;
    //入力中の番号を出す欄（無くてもよい）
    public UIInput input;

    private string input_code = string.Empty;

    //入力中の番号（欄があれば欄の値）
    private string InputCode
    {
        get { return input != null ? input.value : input_code; }
        set { if (input != null) input.value = value; else input_code = value; }
    }

    public void TenkeyInput(int num)
    {
        // The int is appended as text: "12" plus 3 gives "123".
        InputCode += num;
        if (InputCode.Length < code.Length)
        {
            return;
        }
        string method = InputCode == code ? ok_method : ng_method;
        TenkeyReset();
        if (!string.IsNullOrEmpty(method))
        {
            target.SendMessage(method);
        }
    }

    public void TenkeyReset()
    {
        InputCode = string.Empty;
    }
}
