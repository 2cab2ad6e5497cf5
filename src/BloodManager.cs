/*
 * Each left mouse button release hides the next blood object and shows its burst partner, going
 * from index 7 down to 0 in bloodList and boomBloodList. Both lists need at least eight entries,
 * and after eight releases further clicks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodManager : MonoBehaviour {

    public static BloodManager instance;
   public List<GameObject> bloodList = new List<GameObject>();
    public List<GameObject> boomBloodList = new List<GameObject>();
    int bloodCount;
	// Use this for initialization
	void Start () {
        bloodCount = 8;
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButtonUp(0))
        {
            DestroyBlood();
        }
    }

    /// <summary>
    /// 摧毁血
    /// </summary>
    public void DestroyBlood()
    {
        if(bloodCount<=0)
        {
            return;
        }
        bloodList[bloodCount - 1].SetActive(false);
        boomBloodList[bloodCount - 1].SetActive(true);
        bloodCount--;
    }
}
