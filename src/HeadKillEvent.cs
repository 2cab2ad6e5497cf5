/*
 * Slides a UI element to vet1 when enabled, optionally with a short sideways shake, and hides it
 * after a countdown. Setting GamePanel.instance.resetTime restarts the countdown at one second. At
 * zero the object deactivates, and OnDisable moves it back to a fixed start position for the next
 * slide-in.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class HeadKillEvent : MonoBehaviour {
	public Vector3 vet1;
	public float mtime;
	public float PosX;
	public bool isShack;
	public float disappearTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GamePanel.instance.resetTime)
		{
			// Clears the flag so each request resets the countdown only once.
			GamePanel.instance.resetTime = false;
			disappearTime = 1f;
		}

		CheckDisappearTime();
	}
	void OnEnable()
	{
		transform.DOLocalMove 
		(vet1,mtime);
		if (isShack) {
			StartCoroutine (WaitforScale());
		}
	}
	void OnDisable ()
	{
		transform.localPosition =new Vector3(-705,150,0);
	}
	IEnumerator WaitforScale() {
		yield return new WaitForSeconds(0.1f);
		// Moves PosX units left and back over two 0.05 s yoyo loops.
		transform.DOLocalMove (new Vector3(transform.localPosition.x-PosX,transform.localPosition.y,transform.localPosition.z),0.05f)	.SetLoops(2,LoopType.Yoyo);
	}

	public void CheckDisappearTime()
	{
		if (disappearTime > 0)
		{
			disappearTime -= Time.deltaTime;
		}
		else
		{ 
			disappearTime = 0;
			DoHeadDisappear();
		}
		
	}
	
	public void DoHeadDisappear()
	{
		gameObject.SetActive(false);
		disappearTime = 1f;
		GamePanel.instance.resetTime = false;
	}

}
