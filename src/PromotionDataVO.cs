using UnityEngine;

public class PromotionDataVO
{
    /// <summary>
    /// 游戏数据vo
    /// </summary>
    public GameShowData gameData;
    /// <summary>
    /// 下载图片   1:1
    /// </summary>
    public Texture2D iconTexture;
    /// <summary>
    /// 游戏内详情图 1:1
    /// </summary>
    public Texture2D imgTexture;
    /// <summary>
    /// banner图
    /// </summary>
    public Texture2D bannerTexture;
    /// <summary>
    /// 是否加载完成
    /// </summary>
    public bool isDone;

    public PromotionDataVO()
    {
        // Set to true only after all three image downloads have been tried, whether or not they
        // succeeded.
        isDone = false;
    }

    /// <summary>
    /// Throws if gameData is still null.
    /// </summary>
    public override string ToString()
    {
        return "link:" + gameData.downloadUrl + " id:" + gameData.id;
    }
}
