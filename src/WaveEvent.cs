/*
 * Serializable inspector data. TeachStep holds a tutorial step's target together with its original
 * top and parent transforms. EventProperty describes an event whose fields are tagged with
 * VisibilityWithEnum against eventType.
 */
using UnityEngine;

[System.Serializable]
public class TeachStep
{
    public TeachEnum teachEnum;
    public Transform TeachTF;

    public Transform OriginalTopTF;
    public Transform OriginalParentTF;

    public bool setSortingOrder;
    /// <summary>
    /// Not serialized, so it holds only a value set at runtime.
    /// </summary>
    [System.NonSerialized]
    public int oriSortingOrder;
}
[System.Serializable]
public class EventProperty  {
    public EventType eventType;

    [VisibilityWithEnum("eventType", true, new int[] { (int)EventType.DeltaRotate })]
    public Vector3 rotateGoal;       

    [VisibilityWithEnum("eventType", true, new int[] { (int)EventType.DeltaRotate })]
    public float rotateTm;                //旋转摄像机时间长度

   
    [VisibilityWithEnum("eventType", true, new int[] { (int)EventType.EnemyProduceTrigger })]
    public EnemyCreat enemyCreatTf;


    /// <summary>
    /// Hidden only when eventType is Relive.
    /// </summary>
    [VisibilityWithEnum("eventType",false, new int[] { (int)EventType.Relive })]
    public float nextTm;                //停顿时间长度


    public EnemyCreat[] unlockEnemyCreats;
}
