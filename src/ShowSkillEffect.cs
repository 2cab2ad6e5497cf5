using UnityEngine;

/// <summary>
/// 物体上特效显示的基类
/// </summary>
public class ShowSkillEffect : MonoBehaviour
{
    private Transform thisTF;
    public Spawn[] spawns;
    protected RoleBase roleBase;
    private float curFireTime;
    private RoleBase target;
    public enum CreatPoint
    {
        Self,
        Target
    }

    [System.Serializable]
    public class EffectNeedShow
    {
        public bool isAlreadCreatWithRoleBase;
        [VisibilityWithBool("isAlreadCreatWithRoleBase", false)]
        public GameObject Obj;
        [VisibilityWithBool("isAlreadCreatWithRoleBase", true)]
        public Transform effectTF;
    }

    [System.Serializable]
    public class Spawn
    {
        public EffectNeedShow[] EffectNeedShows;

        public float delayTime;
        [System.NonSerialized]
        public float curDelayTime;

        /// <summary>
        /// 是否计算位置的时候使用射线与地面的碰撞检测
        /// </summary>
        public bool isOnGround;

        /// <summary>
        /// 相对起点的偏移
        /// </summary>
        public Vector3 addPointLocalV3;

        /// <summary>
        /// 是否改变天上显示的特效的Roate
        /// </summary>
        public bool isChangeRotate;

        /// <summary>
        /// 创建特效的位置
        /// </summary>
        public CreatPoint startPoint;
    }

    private void Awake()
    {
        thisTF = transform;

        roleBase = GetComponentInParent<RoleBase>();
    }

    /// <summary>
    /// Spawns with a delay of zero or less fire at once; the rest count down in Update from
    /// delayTime.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].delayTime > 0)
            {
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                SetSpawn(spawns, i);
            }
        }

        // roleBase comes from GetComponentInParent in Awake, so this object needs a RoleBase on
        // itself or a parent.
        roleBase.SetObjInRole(gameObject);
    }

    private void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].curDelayTime > 0)
            {
                // A countdown at zero is skipped, so each delayed spawn fires once per enable.
                spawns[i].curDelayTime -= Time.deltaTime;
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }
    }

    /// <summary>
    /// 隐藏已经释放的技能特效
    /// </summary>
    private void SetCheckSkilled()
    {
        curFireTime -= Time.deltaTime;
        if (curFireTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 生成特效
    /// </summary>
    /// <param name="spawns"></param>
    /// <param name="index"></param>
    private void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 spawnPos;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            spawnPos = roleBase.transform.position;
        }
        else
        {
            spawnPos = getTargetPosition();
        }

        //判断是否是在地上生成
        RaycastHit hit;
        if (spawns[index].isOnGround)
        {
            // The ray starts at the role, not at spawnPos, so a Target start point is replaced by the
            // ground under the role when isOnGround is set.
            if (Physics.Raycast(roleBase.transform.position, -Vector3.up, out hit, 100, ConstData.GroundLayerMask))
            {
                spawnPos = hit.point;
            }
        }

        // The offset is in the role's local axes and scaled by this object's x scale; an offset of
        // (0,0,2) at scale 0.5 lands 1 unit ahead of the role.
        spawnPos += roleBase.transform.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);
        for (int i = 0; i < spawns[index].EffectNeedShows.Length; i++)
        {
            if (spawns[index].EffectNeedShows[i].isAlreadCreatWithRoleBase)
            {
                // Pre-built effects are reused by reactivating them rather than spawned from the
                // pool.
                if (spawns[index].EffectNeedShows[i].effectTF.gameObject.activeSelf == false)
                {
                    spawns[index].EffectNeedShows[i].effectTF.gameObject.SetActive(true);
                }

                roleBase.SetObjInRole(spawns[index].EffectNeedShows[i].effectTF.gameObject);
            }
            else
            {
                GameObject go = ResourcePool.Instance.Spawn(spawns[index].EffectNeedShows[i].Obj, spawnPos
                    ,
                    spawns[index].isChangeRotate ?
                    Quaternion.Euler(roleBase.transform.eulerAngles) :
                    Quaternion.identity
                ).gameObject;
            }
        }

    }

    /// <summary>
    /// 获取目标的位置信息
    /// 角色不是玩家时返回Target的位置信息
    /// 角色是玩家时返回零向量
    /// </summary>
    /// <returns></returns>
    private Vector3 getTargetPosition()
    {
        // For a Player this returns Vector3.zero, so Target spawns appear at the world origin plus
        // the offset; for an enemy it returns the player's position.
        if (roleBase.GetComponent<Player>() != null)
        {
            // 暂时没有用到
        }
        else
        {
            // An enemy's target is the player.
            target = Player.instance;
            return target.curTransform.position;
        }

        return Vector3.zero;
    }

    private void Update()
    {
        SetCheckDelaySpawn();
    }
}
