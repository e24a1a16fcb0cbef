/*
 * Generic base whose Instance finds the scene's T on first use and caches it. CheckInstance keeps
 * the first T found and destroys the GameObject of any later one.
 */
using UnityEngine;

//===============================================
//シーンに一つだけ置くコンポーネントの基底クラス
//===============================================
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    //シーンにある T（無ければ null）
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }

    //既に別の T があれば自分（の GameObject）を破棄して false を返す
    protected bool CheckInstance()
    {
        if (Instance == null || Instance == this)
        {
            instance = (T)(object)this;
            return true;
        }
        Destroy(gameObject);
        return false;
    }
}
