/*
 * Turns drags into x and y deltas sent to two callbacks from setMoveAction, which must be set
 * before any drag. On iOS and Android it reads raw touches and uses only a touch in the accepted
 * region, trying touch 0 then touch 1; elsewhere it uses the pointer event position.
 * LastMousePosition holds the previous point, and drag start, drag end and finger lifts re-anchor
 * it so the next delta starts from a fresh point.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SlideEventTrigger : MonoBehaviour, IDragHandler,IInitializePotentialDragHandler,IEndDragHandler {
	Action<float> BtnMoveX;
	Action<float> BtnMoveY;
	/// <summary>
	/// Touch count at the last mobile drag step; only OnDrag raises it, and a lower live count
	/// triggers a re-anchor.
	/// </summary>
	int fingercount = 0;
	private float preFingerPosX;
	Vector2 LastMousePosition ;
    void Start () {
	
	}
	void Update()
	{
		// After a finger lifts, e.g. 2 touches down to 1, re-anchors on the remaining touch 0 so
		// the next delta starts from it.
		if (Input.touchCount > 0 && fingercount > Input.touchCount)
		{
			fingercount = Input.touchCount;
			LastMousePosition = Input.GetTouch(0).position;
			return;
		}
	}
	public void setMoveAction(Action<float> btnMoveX, Action<float> btnMoveY)
	{
		BtnMoveX = btnMoveX;
		BtnMoveY = btnMoveY;
	}
	public  void OnInitializePotentialDrag(PointerEventData eventData)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount == 1)
			{
				// Accepts a touch when x < 0.6 × Screen.width or y > 0.5 × Screen.width; on a
				// 1000-wide screen (700, 300) is rejected and (700, 600) accepted.
				if (Input.GetTouch(0).position.x < Screen.width * 0.6f || Input.GetTouch(0).position.y > Screen.width * 0.5f)
				{
					LastMousePosition = Input.GetTouch(0).position;
				}
				else
				{
					return;
				}
			}
			else if (Input.touchCount >= 2)
			{
				// With two or more touches, the first qualifying one of touches 0 and 1 anchors;
				// later touches are not checked.
				if (Input.GetTouch(0).position.x < Screen.width * 0.6f || Input.GetTouch(0).position.y > Screen.width * 0.5f)
				{
					LastMousePosition = Input.GetTouch(0).position;
				}
				else if (Input.GetTouch(1).position.x < Screen.width * 0.6f || Input.GetTouch(1).position.y > Screen.width * 0.5f)
				{
					LastMousePosition = Input.GetTouch(1).position;
				}
				else
				{
					return;
				}
			}
		}
		else
		{
			// Off mobile, a drag start also zeroes GamePanel's crossStarMoveSpeed and sets
			// isAddcrossStarMoveSpeed when an instance exists.
			if (GamePanel.instance)
			{
                //  减速停下
                GamePanel.instance.crossStarMoveSpeed = 0.0f;
                GamePanel.instance.isAddcrossStarMoveSpeed = true;
            }
			LastMousePosition = eventData.position;	
		}
	}
	public  void OnEndDrag(PointerEventData eventData)
	{
		// The editor branch does the same as the final else.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			LastMousePosition = eventData.position;
        }
		else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).position.x < Screen.width * 0.6f || Input.GetTouch(0).position.y > Screen.width * 0.5f)
				{
					LastMousePosition = Input.GetTouch(0).position;
				}
			}
			if (Input.touchCount >= 2)
			{
				if (Input.GetTouch(0).position.x < Screen.width * 0.6f || Input.GetTouch(0).position.y > Screen.width * 0.5f)
				{
					LastMousePosition = Input.GetTouch(0).position;
				}
				else if (Input.GetTouch(1).position.x < Screen.width * 0.6f || Input.GetTouch(1).position.y > Screen.width * 0.5f)
				{
					LastMousePosition = Input.GetTouch(1).position;
				}
			}
		}
		else
		{
			LastMousePosition = eventData.position;
        }
	}



	public void OnDrag(PointerEventData eventData)
	{
		// fingercount stays 0 off mobile, so this re-anchor only fires on touch devices.
		if (fingercount > Input.touchCount)
		{
			fingercount = Input.touchCount;
			LastMousePosition = Input.GetTouch(0).position;
			return;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			Vector2 touchPos = Vector2.zero;
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).position.x < Screen.width * 0.6f || Input.GetTouch(0).position.y > Screen.width * 0.5f)
				{
					touchPos = Input.GetTouch(0).position;
                }
				else
				{
					return;
				}
			}
			else if(Input.touchCount >= 2)
			{
				if (Input.GetTouch(0).position.x < Screen.width * 0.6f || Input.GetTouch(0).position.y > Screen.width * 0.5f)
				{
					touchPos = Input.GetTouch(0).position;
				}
				else if (Input.GetTouch(1).position.x < Screen.width * 0.6f || Input.GetTouch(1).position.y > Screen.width * 0.5f)
				{
					touchPos = Input.GetTouch(1).position;
				}
				else
				{
					return;
				}
			}
            // Each callback fires only when its axis moved; last (100, 200) to (130, 200) sends
            // BtnMoveX(30) and no Y call.
            if (touchPos.x != LastMousePosition.x)
            {
                BtnMoveX((touchPos.x - LastMousePosition.x));

            }
            if (touchPos.y != LastMousePosition.y)
            {
                BtnMoveY((touchPos.y - LastMousePosition.y));
            }
			LastMousePosition = touchPos;
			// Recorded so a later lower count reveals a lifted finger.
			fingercount = Input.touchCount;
		}
		else
		{
            if (eventData.position.x != LastMousePosition.x)
            {
                BtnMoveX(eventData.position.x - LastMousePosition.x);
			}
            if (eventData.position.y != LastMousePosition.y)
            {
                BtnMoveY(eventData.position.y - LastMousePosition.y);
            }
            LastMousePosition = eventData.position;
        }
    }
}
