/*
 * Keeps this UI object over a tracked world transform. Each frame it projects that position to
 * screen space through the main camera, then back into world space through the UI camera.
 */
using UnityEngine;

public class baotou_Flag : MonoBehaviour
{
    public GameObject textObj;
    public float life;
    float curLife;
    public Vector3 enemyVet;
    float vetY;
    bool ishide;
    public float destroyTime;
    Vector3 headPot;
    Transform TF;



    // Start is called before the first frame update
    void Start()
    {
        curLife = life;
        ishide = true;
    }
    /// <summary>
    /// This must be called with a target before anything moves, because Update returns early until
    /// then.
    /// </summary>
    public void SetPostion(Transform tf)
    {
        TF = tf;
    }

    // Update is called once per frame
    void Update()
    {
        if(TF == null)
        {
            return;
        }
         headPot = TF.position;
        enemyVet = CameraManager.instance.cameraTf.GetComponent<Camera>().WorldToScreenPoint(headPot);

        enemyVet = GameManager.instance.UICamera.ScreenToWorldPoint(enemyVet);
        // The world z is overwritten so the flag always sits at depth 1.
        enemyVet.z = 1;
        transform.position = enemyVet;

    }
}
