/*
 * Fires one shot from the crosshair. It spends a round, casts one ray per pellet and collects the
 * enemies along each ray, nearest first, marking headshots. It then charges each enemy one
 * AttackParam that sums all of its pellets, and only after every ray is traced does it call each
 * enemy's ReceiveAttack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开枪：射击状态开始时(AnimatorGunShowShoot)扣一发子弹，从准星发出射线(霰弹枪每颗弹丸一条)，
/// 命中敌人的头或身体碰撞体，按枪的Gun_Data计算伤害后交给敌人的ReceiveAttack。
/// 每颗弹丸能打穿throughNum个敌人（激光枪打穿所有敌人），敌人尸体也会挡子弹。
/// </summary>
public class BulletCreat : MonoBehaviour
{
    public bool isMoMei;                //是否是米莫激光枪
    public Transform maoMeiJiGuang;     //激光线
    public float spread = 30;           //霰弹弹丸散开的屏幕半径(像素)

    public void SetInit()
    {
        PlayerGun gun = CameraManager.instance.playerGun;
        Gun_Data data = gun.curGunProperty.gunData;
        // The round is spent before any raycast, so the count drops even when nothing is hit.
        gun.SetBulletNum(false, -1);

        Camera cam = CameraManager.instance.cameraTf.GetComponentInChildren<Camera>();
        Dictionary<Enemy, AttackParam> hits = new Dictionary<Enemy, AttackParam>();
        // A shrapnelNum of 0 or less still fires one ray.
        int shrapnelNum = System.Math.Max(1, data.shrapnelNum);
        for (int p = 0; p < shrapnelNum; p++)
        {
            // 第一颗打在准星上，其余均匀围成一圈
            Vector3 screenPos = gun.curMousePos;
            if (p > 0)
            {
                // With 5 pellets, pellets 1 to 4 sit at π/2, π, 3π/2 and 2π, so four points lie
                // spread pixels from the crosshair. With 2 pellets the second lands at 2π,
                // directly to the right.
                float angle = p * 2 * Mathf.PI / (shrapnelNum - 1);
                screenPos += new Vector3((float)System.Math.Cos(angle), (float)System.Math.Sin(angle), 0) * spread;
            }
            // Only the enemy layer is hit, up to 1000 units. RaycastAll returns hits in no set
            // order, so they are sorted by distance.
            RaycastHit[] rayHits = Physics.RaycastAll(cam.ScreenPointToRay(screenPos), 1000, 1 << ConstData.EnemyLayer);
            System.Array.Sort(rayHits, (a, b) => a.distance.CompareTo(b.distance));

            // 按远近排列射线穿过的敌人，一个敌人的任一碰撞体是头就算爆头
            List<Enemy> enemys = new List<Enemy>();
            List<bool> heads = new List<bool>();
            for (int i = 0; i < rayHits.Length; i++)
            {
                Enemy enemy = rayHits[i].collider.GetComponentInParent<Enemy>();
                if (enemy == null)
                {
                    continue;
                }
                // One enemy can be crossed by several colliders, such as head and body. These
                // collapse into one entry placed where its nearest collider was.
                int index = enemys.IndexOf(enemy);
                if (index < 0)
                {
                    enemys.Add(enemy);
                    heads.Add(false);
                    index = enemys.Count - 1;
                }
                heads[index] |= rayHits[i].collider.gameObject == enemy.GetComponent<getZombieHead>().zombiesHead;
            }

            // Indices 0 to throughNum are hit, so throughNum 0 hits only the nearest enemy and 2
            // hits three; the laser ignores the limit. A dead enemy is skipped only after this
            // check, so a corpse in front uses up a slot.
            for (int i = 0; i < enemys.Count && (isMoMei || i <= data.throughNum); i++)
            {
                if (enemys[i].isDead)
                {
                    continue;
                }
                AttackParam ap;
                // Pellets that hit the same enemy share one entry. For example, with damage 10 and
                // headDamage 2, one head pellet and two body pellets give 20+10+10 = 40, hitCnt 3
                // and isHeadShoot true.
                if (!hits.TryGetValue(enemys[i], out ap))
                {
                    ap = new AttackParam();
                    ap.gunI = gun.curGunI;
                    hits.Add(enemys[i], ap);
                }
                ap.hitCnt++;
                ap.isHeadShoot |= heads[i];
                ap.damage += heads[i] ? data.damage * data.headDamage : data.damage;
            }
        }

        // Because no damage lands until here, every pellet sees the enemies as they were before
        // the shot.
        foreach (KeyValuePair<Enemy, AttackParam> hit in hits)
        {
            hit.Key.ReceiveAttack(hit.Value);
        }
    }
}
