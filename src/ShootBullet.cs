/*
 * Bullet that, once Init is called, faces its goal, flies forward at moveSpeed each frame and
 * deactivates itself after destroyTm seconds. OnDisable stops movement, so a pooled bullet stays
 * still until Init runs again.
 */
using UnityEngine;

/// <summary>
/// 子弹射击类
/// </summary>
public class ShootBullet : MonoBehaviour {

	private Transform curTransform; 
	public float moveSpeed;          //子弹移动速度
	public AudioClip bornAudioclip;  //子弹发射音效
	private bool isCanMove;
	private float destroyTm;		
	private Vector3 goal;

    
    void Awake()
	{
		curTransform = transform;
	}

	public void Init(Vector3 goal,bool isShootAny)
	{
		curTransform = transform;
		this.goal = goal;
		// Facing the goal first makes the local forward move in Update head toward it.
		curTransform.LookAt(goal);

	    isCanMove = true;

		// destroyTm is 0.5 seconds on both branches.
		if (isShootAny) {
			destroyTm = 0.5f;
		} else {
			destroyTm = 0.5f;	
		}
		gameObject.SetActive(true);

		// Deactivates the bullet after destroyTm, which triggers OnDisable.
		Tool.SetCoroutine(this, ()=>{
			gameObject.SetActive(false);
		}, destroyTm);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isCanMove)
		{
			// Translate works in local space, so the bullet moves along its own forward axis set
			// by LookAt.
			curTransform.Translate (moveSpeed * Vector3.forward * Time.deltaTime);
		}
	}


	void OnDisable()
	{
		isCanMove = false;      
	}    
}
