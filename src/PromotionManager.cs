/*
 * Promotion data loader and picker. LoadData gets the list of games from testData in the editor or
 * from GMGSDK otherwise, keeps at most two at random, and starts DownImg, which downloads icon,
 * banner and detail images for each game with up to three attempts per image. GetPromontion later
 * picks at random among the games whose needed textures arrived; PromotionBtn and
 * PromotionDetailUI call it and OpenUrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 游戏内推管理箱
/// </summary>
public class PromotionManager : MonoBehaviour
{
    public static PromotionManager instance;

    /// <summary>
    /// 确保界面加载完成后再进行内推
    /// </summary>
    public bool isLoadDate = false;
    /// <summary>
    /// Null until LoadDataCallback runs, so GetPromontion returns null before that.
    /// </summary>
    private PromotionDataVO[] data;

    /// <summary>
    /// 是否已加载数据（已加载不再请求）
    /// </summary>
    private bool isLoadData;

    /// <summary>
    /// Attempts per image before giving up.
    /// </summary>
    private const int ERROR_COUNT = 3;

    private List<int> randomList = new List<int>();

    /// <summary>
    /// Used in place of the SDK data when running in the editor.
    /// </summary>
    public List<GameShowData> testData = new List<GameShowData>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 加载内推数据
    /// </summary>
    public  void LoadData()
    {
        if(Application.isEditor)
        {
            LoadDataCallback(testData);
        }
        else
        {
            GMGSDK.GetGamePromotionData(false, 1, LoadDataCallback);
        }
    }

    private void LoadDataCallback(List<GameShowData> dataList)
    {
        // An empty or null list leaves data as it was, so no promotions appear.
        if (dataList == null || dataList.Count == 0)
        {
            Debug.Log("内推游戏为空");
            return;
        }
        Debug.Log("内推游戏不为空");
        // 随机取2个
        while (dataList.Count > 2)
        {
            // Entries are removed from the passed list itself; for example 5 games lose 3 random
            // ones, leaving 2.
            dataList.RemoveAt(UnityEngine.Random.Range(0, dataList.Count));
        }

        data = new PromotionDataVO[dataList.Count];
        for (int i = 0; i < dataList.Count; i++)
        {
            var vo = new PromotionDataVO();
            vo.gameData = dataList[i];
            data[i] = vo;
        }
        StartCoroutine(DownImg());
    }

    public void OpenUrl(PromotionPos pos, GameShowData vo)
    {
        if (vo == null)
            return;
        vo.clickEvt((int)pos);
    }

    IEnumerator DownImg()
    {
        foreach (var vo in data)
        {
            // count-- > 0 tests the old value, so each loop makes at most ERROR_COUNT (3)
            // attempts.
            var count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW iconWWW = new WWW(vo.gameData.icon);
                yield return iconWWW;
                // A download counts only without error and with a texture wider than 32 pixels;
                // anything else is disposed and retried.
                if (string.IsNullOrEmpty(iconWWW.error) && iconWWW.texture != null && iconWWW.texture.width > 32)
                {
                    vo.iconTexture = iconWWW.texture;
                    break;
                }
                iconWWW.Dispose();
                iconWWW = null;
            }
            count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW bannerWWW = new WWW(vo.gameData.banner);
                yield return bannerWWW;
                Debug.Log("bannerWWW"+ bannerWWW);
                if (string.IsNullOrEmpty(bannerWWW.error) && bannerWWW.texture != null && bannerWWW.texture.width > 32)
                {
                    vo.bannerTexture = bannerWWW.texture;
                    break;
                }
                bannerWWW.Dispose();
                bannerWWW = null;
            }
            count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW imgWWW = new WWW(vo.gameData.img);
                yield return imgWWW;
                if (string.IsNullOrEmpty(imgWWW.error) && imgWWW.texture != null && imgWWW.texture.width > 32)
                {
                    vo.imgTexture = imgWWW.texture;
                    break;
                }
                imgWWW.Dispose();
                imgWWW = null;
            }

            // isDone is set even when all attempts failed; GetPromontion then checks each texture
            // for null.
            vo.isDone = true;
            Debug.Log("count"+ count);
            Debug.Log("内推加载完成:" + vo.gameData.downloadUrl+" icon:"+ vo.iconTexture+" banner:"+ vo.bannerTexture+" img:"+ vo.imgTexture);
            // Set after the first game finishes, not after all of them.
            isLoadDate = true;
        }
    }

    /// <summary>
    /// 数据是否完成
    /// </summary>
    /// <param name="type"></param>
    /// <param name="hasDetail"></param>
    /// <returns></returns>
    public PromotionDataVO GetPromontion(PromotionType type, bool hasDetail)
    {
        // Picks at random among games that are done and have the texture the type needs, plus the
        // detail image when hasDetail is set; returns null when none qualifies.
        if (data == null || data.Length == 0)
        {
            return null;
        }

        randomList.Clear();
        for (int i = 0, max = data.Length; i < max; i++)
        {
            var vo = data[i];
            if (!vo.isDone)
                continue;

            var condition = false;
            // Any other type leaves condition false, so no game is returned for it.
            if (type == PromotionType.IconOrThree)
                condition = vo.iconTexture != null;
            else if (type == PromotionType.Banner)
                condition = vo.bannerTexture != null;

            if (condition && hasDetail)
                condition = vo.imgTexture != null;

            if (condition)
            {
                randomList.Add(i);
            }
        }

        if (randomList.Count > 0)
        {
            var randomIndex = 0;
            if (randomList.Count == 1)
                randomIndex = randomList[0];
            else
                randomIndex = randomList[UnityEngine.Random.Range(0, randomList.Count)];

            return data[randomIndex];
        }
        return null;
    }

    /// <summary>
    /// Editor context-menu action that logs each game's textures next to their image URLs.
    /// </summary>
    [ContextMenu("输出Data")]
    public void LogTestData()
    {
        if (data == null || data.Length == 0)
        {
            Debug.Log("数据为空");
            return;
        }

        for (int i = 0, max = data.Length; i < max; i++)
        {
            var vo = data[i];
            Debug.Log(i+" Icon：[" + vo.iconTexture + "] -- [" + vo.gameData.icon+"]");
            Debug.Log(i + " Banner：[" + vo.bannerTexture + "] -- [" + vo.gameData.banner + "]");
            Debug.Log(i + " Img：[" + vo.imgTexture + "] -- [" + vo.gameData.img + "]");
        }
    }
}
