/// <summary>
/// 角色的普通攻击/技能（RoleBase.Attacks、Skills 的元素，只在Inspector里出现，代码里没有读取它的成员）
/// </summary>
[System.Serializable]
public class NormalSkill
{
}
