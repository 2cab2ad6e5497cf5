/*
 * Drives the player along springPath's waypoints one segment at a time with DOTween. Update claims
 * the player once and starts at point 0. Arriving at a point either hands that point's events to
 * the player and halts, or moves straight on. SetPlayerMove must be called again to leave a stop,
 * and passing the last waypoint sets isArriveGoal.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 玩家路径：放在关卡路径(PlayerManager.PlayerCreat.pathBase)上，springPath的路点是玩家走的点。
/// 玩家生成后由它带着一段一段移动，到达停留点时把该点的事件交给玩家(Player.SetPlayerEvent)，
/// 事件里的恢复运动再调用SetPlayerMove走向下一个点。
/// </summary>
public class Spring : MonoBehaviour
{
    [System.Serializable]
    public class StopPoint
    {
        public int point;                   //springPath路点下标
        public EventProperty[] events;      //到达时执行的事件
    }

    public DOTweenPath springPath;
    public float moveSpeed = 3;             //每秒移动距离
    public StopPoint[] stopPoints;

    private RoleBase role;

    void Update()
    {
        // 本路径被PlayerManager选中并生成了玩家后，从第0个点开始
        if (role == null && Player.instance != null)
        {
            // This runs once, because role stays set. Starting at point 0 either runs point 0's
            // events or moves on to point 1.
            role = Player.instance;
            role.curSpring = this;
            ArrivePoint(role, 0);
        }
    }

    /// <summary>
    /// 从当前点移动到下一个点
    /// </summary>
    public void SetPlayerMove(RoleBase role)
    {
        int next = role.curPathPoint + 1;
        // Past the last waypoint the role is marked arrived and no tween starts.
        if (next >= springPath.wps.Count)
        {
            role.isArriveGoal = true;
            return;
        }
        Vector3 from = role.curTransform.position;
        Vector3 to = springPath.wps[next];
        role.PathPoints(new Vector3[] { from, to });
        // Ignore(后退)时保持朝向
        if (springPath.pathMode != PathMode.Ignore)
        {
            role.curTransform.LookAt(to);
        }
        // Any running tween on the transform is killed first, so two moves never overlap.
        role.curTransform.DOKill();
        // The duration is distance over speed, so 6 units at speed 3 take 2 s. On completion the
        // next point is handled the same way, which chains the whole path.
        role.moveTween = role.curTransform.DOMove(to, Vector3.Distance(from, to) / moveSpeed).SetEase(Ease.Linear).OnComplete(() => ArrivePoint(role, next));
    }

    void ArrivePoint(RoleBase role, int pointI)
    {
        role.curPathPoint = pointI;
        for (int i = 0; i < stopPoints.Length; i++)
        {
            // If several stop points share an index, only the first one counts.
            if (stopPoints[i].point == pointI)
            {
                role.curStayPathPoint = pointI;
                Player.instance.SetPlayerEvent(stopPoints[i].events);
                return;
            }
        }
        SetPlayerMove(role);
    }
}
