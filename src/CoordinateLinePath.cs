/*
 * Holds the ordered path points that CoordinateLine markers hang under, and in the editor passes
 * their positions in order to Tool.SetDrawGizmosStraight in white.
 */
using UnityEngine;

public class CoordinateLinePath : MonoBehaviour
{
    [Header("多点模式: 不包括怪物一开始出生的点， 怪物第一个到的点必须是[数组下标为0]的点")]
    public Transform[] pathPointTFs = new Transform[0];

    void OnDrawGizmos()
    {
        // Draws nothing when there are fewer than two points or any slot is still empty, so a
        // half-filled inspector array does not throw.
        if (pathPointTFs.Length <= 1)
        {
            return;
        }
        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if (pathPointTFs[i] == null)
            {
                return;
            }
        }

        Vector3[] pots = new Vector3[pathPointTFs.Length];
        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            pots[i] = pathPointTFs[i].position;
        }

        Gizmos.color = Color.white;
        Tool.SetDrawGizmosStraight(pots);
    }
}
