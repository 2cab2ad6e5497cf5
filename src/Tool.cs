/*
 * Static helpers: surface-to-surface distance, single-axis position setters, delayed callbacks on
 * a MonoBehaviour, a timing loop, a random bump, degree and radian conversion, and gizmo drawing
 * of waypoint paths, straight or as a smooth curve. The public time fields are not written here.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public static class Tool
{
    public static float deltaTime ;
    public static float unscaledDeltaTime ;
    public static float frameCount ;
    public static float time ;
    public static float unscaledTime ;
    public static float timeScale;

    /// <summary>
    /// Center distance minus both radii, negative when bodies overlap; centers 5 apart with radii 1
    /// and 2 give 2.
    /// </summary>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius)
	{
		return Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
	}
	public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius)
	{
		return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
	}
	/// <summary>
	/// position is a struct copy, so the whole vector is rebuilt and reassigned.
	/// </summary>
	public static void SetPositionX(this Transform t, float newX)
	{
		t.position = new Vector3(newX, t.position.y, t.position.z);
	}
	public static void SetPositionY(this Transform t, float newY)
	{
		t.position = new Vector3(t.position.x, newY, t.position.z);
	}
	public static void SetPositionZ(this Transform t, float newZ)
	{
		t.position = new Vector3(t.position.x, t.position.y, newZ);
	}
	public static void SetLocalPositionX(this Transform t, float newX)
	{
		t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
	}
	public static void SetLocalPositionY(this Transform t, float newY)
	{
		t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
	}
	public static void SetLocalPositionZ(this Transform t, float newZ)
	{
		t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
	}
	public static Coroutine SetCoroutine( this MonoBehaviour m, Action action, float delayTime = 0, bool isIgnoreTimeScale = false)
	{
		return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
	}
	public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator)
	{
		return m.StartCoroutine(iEnumerator);
	}
	static IEnumerator StartDelay(Action action, float delayTime, bool isIgnoreTimeScale = false)
	{
		// Polls Time.unscaledTime every frame, so the delay still elapses while timeScale is 0;
		// the scaled path waits one frame even for a zero delay.
		if (isIgnoreTimeScale)
		{
			float tempTime = Time.unscaledTime + delayTime;
			while (Time.unscaledTime < tempTime)
			{
				yield return null;
			}
		}
		else
		{
			if (delayTime <= 0)
			{
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(delayTime);
			}
		}
		if (action != null)
		{
			action();
		}
	}
	/// <summary>
	/// Logs the total real time for Num calls, not per call.
	/// </summary>
	public static void SetCheckEfficiency(Action action, int Num)
	{
		float startTime = Time.realtimeSinceStartup;
		for (int i = 0; i < Num; i++)
		{
			action();
		}
		Debug.Log("效率检测" + (Time.realtimeSinceStartup - startTime));
	}
	public static void SetCheckEfficiency(Action action)
	{
		float startTime = Time.realtimeSinceStartup;
		for (int i = 0; i < 100000; i++)
		{
			action();
		}
		Debug.Log("效率检测" + (Time.realtimeSinceStartup - startTime));
	}
	/// <summary>
	/// Range's int max is exclusive, so 5 gives 5 to 14; 1 or less gives 1.
	/// </summary>
	public static int GetAddRandom(int num)
	{
		if (num > 1)
			return num + UnityEngine.Random.Range(0, 10);
		else
			return 1;
	}
	static float angleToRadianConstant = Mathf.Deg2Rad;

	public static float GetAngleToRadian(float angle)
	{
		return angle * angleToRadianConstant;
	}

	public static float GetRadianToAngle(float radian)
	{
		return radian / angleToRadianConstant;
	}

	public static void SetDrawGizmosStraight(Vector3[] wayPoints)
	{
		for (int i = 0; i < wayPoints.Length - 1; i++)
		{
			Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
		}
	}
	public static void SetDrawGizmosCurved(Vector3[] waypoints)
	{
		// Pads with a copy of the first and last waypoint so the curve starts and ends on them; 3
		// waypoints become 5 points sampled 51 times.
		Vector3[] oldPosition = new Vector3[waypoints.Length + 2];

		waypoints.CopyTo(oldPosition, 1);
		oldPosition[0] = waypoints[0];
		oldPosition[oldPosition.Length - 1] = oldPosition[oldPosition.Length - 2];

		Vector3[] gizmoPoints;
		Vector3 lineGizmoPoint;

		int gizmoPointLength = oldPosition.Length * 10;
		gizmoPoints = new Vector3[gizmoPointLength + 1];
		for (int i = 0; i <= gizmoPointLength; i++)
		{
			float t = (float)i / gizmoPointLength;
			lineGizmoPoint = Tool.GetPointOnCurve(oldPosition, t);
			gizmoPoints[i] = lineGizmoPoint;
		}
		Vector3 previousPoint = gizmoPoints[0];
		for (int i = 1; i < gizmoPoints.Length; i++)
		{
			lineGizmoPoint = gizmoPoints[i];
			Gizmos.DrawLine(lineGizmoPoint, previousPoint);
			previousPoint = lineGizmoPoint;
		}


	}

	/// <summary>
	/// Uniform Catmull-Rom: n = Length - 3 sections, section floor(t·n) clamped to the last, u the
	/// local fraction; with 5 points t = 0.75 gives section 1, u = 0.5, using points 1 to 4.
	/// </summary>
	static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
	{
		int numSections = gizmoPoints.Length - 3;
		int tSec = (int)Mathf.Floor(t * numSections);
		int currPt = numSections - 1;
		if (currPt > tSec)
		{
			currPt = tSec;
		}
		float u = t * numSections - currPt;
		Vector3 a = gizmoPoints[currPt];
		Vector3 b = gizmoPoints[currPt + 1];
		Vector3 c = gizmoPoints[currPt + 2];
		Vector3 d = gizmoPoints[currPt + 3];
		// Equals b at u = 0 and c at u = 1, so t = 1 lands on the last real waypoint.
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}
}
