/*
 * Slides its transform to vet1 on enable, with an optional shake, and returns it on disable to the
 * position recorded in Start. SetUpdate(true) makes the slide ignore Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class IsOnEnableState : MonoBehaviour {
	public float PosX;
	public bool isShack;
	public Vector3 vet1;
	private Vector3 originPos;
	private Vector3 StartPos;
	private Vector3 EndPos;
	public float mtime = 0.2f;
	// Use this for initialization
	void Start () {
		originPos = transform.localPosition;
	}

	void OnEnable()
	{
		transform.DOLocalMove 
			(vet1,mtime).SetUpdate(true);
		if (isShack) {
			StartCoroutine (WaitforScale());
		}
	}
	void OnDisable ()
	{
		transform.localPosition = originPos;
	}
	IEnumerator WaitforScale() {
		yield return new WaitForSeconds(0.1f);
		transform.DOLocalMove (new Vector3(transform.localPosition.x-PosX,transform.localPosition.y,transform.localPosition.z),0.05f)	.SetLoops(2,LoopType.Yoyo);
	}

	//关卡解锁
	public void OnDragStart ()
	{
		StartPos = Input.mousePosition;
	}

	public void OnDragEnd ()
	{
		EndPos = Input.mousePosition;
		// A rightward drag calls LeftBtnClick. Any other result, including no movement, calls
		// RightBtnClick.
		if (EndPos.x > StartPos.x) {
			ChoiceLevelPanel.intance.LeftBtnClick();
		} else {
			ChoiceLevelPanel.intance.RightBtnClick ();
		}
		Debug.Log("滑屏结束0");
	}
}
