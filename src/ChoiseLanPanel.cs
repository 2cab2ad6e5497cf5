/*
 * Shows the current role's two saved gun selections, one per slot, each time the panel is enabled.
 * A slot whose saved index is negative is hidden. Otherwise it shows the sprite at that index in
 * gunSprits, scaled to 110 units high at its native aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiseLanPanel : MonoBehaviour
{
    public Transform gunLan1;
    public Transform gunLan2;
    public Sprite[] gunSprits;

    public void SetShowGunLan()
    {
        // A negative index means the slot is empty. A non-negative one must be within gunSprits.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]>=0)
        {
            gunLan1.gameObject.SetActive(true);
            gunLan1.GetComponent<Image>().sprite = gunSprits[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]];
            gunLan1.GetComponent<Image>().SetNativeSize();
            // Example: a 220x55 native sprite gives ratio 4, so the slot becomes 440x110.
            gunLan1.GetComponent<RectTransform>().sizeDelta=new Vector2((gunLan1.GetComponent<RectTransform>().sizeDelta.x/gunLan1.GetComponent<RectTransform>().sizeDelta.y)*110,110);
        }
        else
        {
            gunLan1.gameObject.SetActive(false);
        }

        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0)
        {
            gunLan2.gameObject.SetActive(true);
            gunLan2.GetComponent<Image>().sprite = gunSprits[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1]];
            gunLan2.GetComponent<Image>().SetNativeSize();
            gunLan2.GetComponent<RectTransform>().sizeDelta = new Vector2((gunLan2.GetComponent<RectTransform>().sizeDelta.x / gunLan2.GetComponent<RectTransform>().sizeDelta.y) * 110, 110);
        }
        else
        {
            gunLan2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Re-reads the saved selection each time the panel becomes active, so the slots reflect any
    /// change made while it was hidden.
    /// </summary>
    private void OnEnable()
    {
        SetShowGunLan();
    }
}
