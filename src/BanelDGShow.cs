/*
 * MonoBehaviour with an empty OnEnable, so enabling it runs no code.
 */
using UnityEngine;

public class BanelDGShow : MonoBehaviour {

	void OnEnable()
	{
	}
}
