/*
 * Routes clicks on two column buttons through EventTriggerListener to SetFirstColumn and
 * SetSecondColumn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TrueGunColumnPagePanel : MonoBehaviour
{

    public Button column1;
    public Button column2;
    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(column1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(column2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    /// <summary>
    /// Each button has its own if and is compared against the clicked object.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == column1.gameObject)
        {
            SetFirstColumn();
        }
        if (go == column2.gameObject)
        {
            SetSecondColumn();
        }
    }

    public void SetFirstColumn()
    {

    }

    public void SetSecondColumn()
    {

    }

}
