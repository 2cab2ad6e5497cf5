/*
 * Trigger markers that sit as children of the path points of a CoordinateLinePath and advance the
 * path index of the player or enemy that walks through them. Awake finds which point this marker
 * hangs under, and OnTriggerEnter moves the role's CoordinateLinePointI to that index only when it
 * is the next point, wrapping from the last point back to 0. GetDistance counts forward steps
 * between two indices on the same closed loop.
 */
using UnityEngine;

/// <summary>
/// 坐标线类（玩家和敌人移动用的坐标（加上了触发器））
/// </summary>
public class CoordinateLine : MonoBehaviour {

	private RoleBase roleBase;
	private Transform thisTF;
	/// <summary>
	/// Index of this marker's parent in the path array; it stays 0 when the parent is not found
	/// there.
	/// </summary>
	private int curPointI;
	private int maxPoints;
	private int dis;

	void Awake()
	{
		thisTF = transform;
		CoordinateLinePath path = GetComponentInParent <CoordinateLinePath> ();
		maxPoints = path.pathPointTFs.Length;
		for (int i = 0; i < maxPoints; i++) {
			if(thisTF.parent == path.pathPointTFs[i])
			{
				curPointI = i;
				break;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{	
		if (other.gameObject.layer == ConstData.PlayerLayer || other.gameObject.layer == ConstData.EnemyLayer) {
			roleBase = other.GetComponent<RoleBase> ();
			if (roleBase == null) {
				//	轻功动作为moveObj，其他为curMesh
				roleBase = other.GetComponentInParent<RoleBase> ();
			}

			if (roleBase.curCoordinateLine == null) {         
				roleBase.curCoordinateLine = this;
			}

			// Only a forward step is accepted, so a role walking backwards through an earlier
			// marker keeps its index; for example, with 5 points a role at 4 that enters marker 0
			// moves to 0, while one at 4 entering marker 2 stays at 4. The wrap check uses the
			// point count of the line the role first touched.
			if (roleBase.CoordinateLinePointI + 1 == curPointI || 
				(roleBase.CoordinateLinePointI == roleBase.curCoordinateLine.maxPoints - 1 && curPointI == 0)) {           
                // 敌人进入坐标后，兼容老代码将CoordinateLinePointI 修改成欧冠当前移动到的坐标，
                // 这样当敌人回头时会重新进来这个坐标，导致闪现移动！
                roleBase.CoordinateLinePointI = curPointI;
            }
		}

	}

	/// <summary>
	/// Forward distance from pb to pa around the loop: with 6 points, pa 4 and pb 1 give 3, and pa
	/// 1 and pb 4 give 6 + 1 - 4 = 3.
	/// </summary>
	public int GetDistance(int pa,int pb)
	{
		if (pa >= pb) 
		{
			dis = pa - pb;
		} else {
			dis = maxPoints + pa - pb;
		}

		return dis;
	}

}
