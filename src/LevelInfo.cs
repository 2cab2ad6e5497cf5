using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level tile whose sprite follows lock and pass state every frame.
/// </summary>
public class LevelInfo : MonoBehaviour
{
    public bool isUnclock = false;    // 是否解锁 
    public bool isPassLevel;
    public int part; // 是第几part
    public Sprite[] levelSprites;
    public string levelInfo;
    public Sprite gunSprite;       // 动态展示枪模型。                  未播放SetActive,动态展示枪模型
    public Sprite gunNameSprite;  // 用gunId加载这个
    public GameObject line;
     public int gunLv2;      // 第二把枪的ID
    public int gunLv1;           // 第一把枪的ID    有无gun处理到==-1 user
    public int awardNum;

    // Update is called once per frame
    void Update()
    {
        // levelSprites needs three entries: 0 unlocked, 1 locked, 2 passed.
        if (isUnclock)
        {
            if (isPassLevel)
                GetComponent<Image>().sprite = levelSprites[2];
            else
                GetComponent<Image>().sprite = levelSprites[0];
        }
        else //isUnclock =false
            GetComponent<Image>().sprite = levelSprites[1];
    }


}
