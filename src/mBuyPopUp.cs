/*
 * Registers itself as the shared instance in Awake and starts with its popup object hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class mBuyPopUp : MonoBehaviour
{
    public static mBuyPopUp instance;

    public GameObject _Obj;

    private void Awake()
    {
        instance = this;
        _Obj.SetActive(false);
    }

    public void Open (mPlayerData _Player, int cost)
    {

    }
}
