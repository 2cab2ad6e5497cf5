/// <summary>
/// 常量：物理层。角色在 Player 层(8)，敌人在 Enemy 层(9)，地面在 Ground 层(10)，落地射线只打地面。
/// </summary>
public static class ConstData
{
    public const int PlayerLayer = 8;
    public const int EnemyLayer = 9;
    //Ground 层(10)的层遮罩
    public const int GroundLayerMask = 1 << 10;
}
