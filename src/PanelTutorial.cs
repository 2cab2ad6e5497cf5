/*
 * Highlights one tutorial target. It lifts the target's transform onto this panel above the mask,
 * shows the matching guide and places the hand on it. It records in the TeachStep where the target
 * came from, so SetBackTeachTF can return it, whether a new step starts or the tutorial ends.
 */
using UnityEngine;

/// <summary>
/// 新手引导界面：遮罩盖住画面，把这一步要点的 TeachTF 移到遮罩上面，显示这一步的提示
/// （guides[(int)teachEnum]）和指着它的手；SetEndTeach 把 TeachTF 放回原来的父节点和位置。
/// </summary>
public class PanelTutorial : MonoBehaviour
{
    //每个 TeachEnum 一个提示，下标 = (int)TeachEnum
    public GameObject[] guides;
    //指着 TeachTF 的手
    public Transform hand;

    TeachStep curStep;

    public void SetStartTeach(TeachStep teachStep)
    {
        // The previous step's target is returned first, so only one target is lifted at a time.
        SetBackTeachTF();
        curStep = teachStep;
        Transform tf = teachStep.TeachTF;
        //记下原父节点和原来压在它上面的兄弟（它是最后一个时为 null），结束时按它放回
        teachStep.OriginalParentTF = tf.parent;
        // Records the sibling just after the target; for example, a target at index 2 of 5 stores
        // child 3. Restoring to that sibling's current index puts the target just before it, even
        // if earlier siblings moved.
        int index = tf.GetSiblingIndex() + 1;
        teachStep.OriginalTopTF = index < tf.parent.childCount ? tf.parent.GetChild(index) : null;
        // The default SetParent keeps the world position, so the target stays in place on screen.
        tf.SetParent(transform);
        //自带 Canvas 的目标按排序显示，要排到引导界面之上
        if (teachStep.setSortingOrder)
        {
            // A target marked setSortingOrder must carry its own Canvas.
            Canvas canvas = tf.GetComponent<Canvas>();
            teachStep.oriSortingOrder = canvas.sortingOrder;
            canvas.sortingOrder = GetComponent<Canvas>().sortingOrder + 1;
        }
        for (int i = 0; i < guides.Length; i++)
        {
            guides[i].SetActive(i == (int)teachStep.teachEnum);
        }
        // Placed last among the children, the hand draws above the lifted target.
        hand.position = tf.position;
        hand.SetAsLastSibling();
    }

    public void SetEndTeach()
    {
        SetBackTeachTF();
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelTutorial);
    }

    void SetBackTeachTF()
    {
        if (curStep == null)
        {
            return;
        }
        Transform tf = curStep.TeachTF;
        tf.SetParent(curStep.OriginalParentTF);
        // If the remembered sibling is gone or has a new parent, the target stays last under its
        // old parent.
        if (curStep.OriginalTopTF != null && curStep.OriginalTopTF.parent == curStep.OriginalParentTF)
        {
            tf.SetSiblingIndex(curStep.OriginalTopTF.GetSiblingIndex());
        }
        if (curStep.setSortingOrder)
        {
            tf.GetComponent<Canvas>().sortingOrder = curStep.oriSortingOrder;
        }
        // Cleared so that a second call does nothing.
        curStep = null;
    }
}
