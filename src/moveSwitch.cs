using DG.Tweening;
using UnityEngine;

public class moveSwitch : MonoBehaviour
{
    [CNName("变化类型")]
    public moveSwithType SwitchType;
    [CNName("操作对象")]
    public GameObject OperateObject;
    public Vector3 MoveDistance;
    public float moveTimes;
    public float RotateTime;
    public Vector3 RotateDistance = new Vector3(0f, 0f, 0f);

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.layer != ConstData.PlayerLayer)
        {
            return;
        }
        // DORotate takes absolute Euler angles, so the offset is added to the current angles; only
        // x is wrapped by % 360. RotateDistance stays the offset for the next entry.
        Vector3 rotateGoal = new Vector3((OperateObject.transform.eulerAngles.x + RotateDistance.x)%360, OperateObject.transform.eulerAngles.y + RotateDistance.y ,OperateObject.transform.eulerAngles.z + RotateDistance.z);
        Debug.Log("rotate+" +rotateGoal);
        Debug.LogError("角色碰撞");
        switch (SwitchType)
        {
            case moveSwithType.Move :
                // Move is relative: the offset is added to the current local position.
                OperateObject.transform.DOLocalMove(MoveDistance + OperateObject.transform.localPosition,moveTimes);
                break;
            case moveSwithType.Rotate:
                // Rotation uses world angles while movement uses local position.
                OperateObject.transform.DORotate(rotateGoal, RotateTime);
                break;
            case moveSwithType.all:
                OperateObject.transform.DOLocalMove(MoveDistance + OperateObject.transform.localPosition, moveTimes);
                OperateObject.transform.DORotate(rotateGoal, RotateTime);
                break;
            default:
                break;
        }
    }
}
