/*
 * Nested pause counter: every pause forces Time.timeScale to 0, and the normal scale returns only
 * after an equal number of releases.
 */
using UnityEngine;

public static class TimeScale
{
	static float normalTimeScale = 1;
	static int pauseNum = 0;

	public static void SetPause(bool isPause)
	{
		if (isPause)
		{
			pauseNum++;
			Time.timeScale = 0;
		}
		else
		{
			if (pauseNum > 0)
			{
				pauseNum--;
				if (pauseNum == 0)
				{
					Time.timeScale = normalTimeScale;
				}
			}
		}
	}
	/// <summary>
	/// While paused the new scale is only stored for resume.
	/// </summary>
	public static void SetNormalTimeScale(float timeScale)
	{
		normalTimeScale = timeScale;
		if (pauseNum == 0)
		{
			Time.timeScale = timeScale;
		}
	}
	public static bool GetCurIsPause()
	{
		return pauseNum == 0 ? false : true;
	}
}
