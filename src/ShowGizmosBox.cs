/*
 * Draws a cyan wire box at this object's BoxCollider in the Scene view, ignoring rotation and
 * scale.
 */
using UnityEngine;

public class ShowGizmosBox : MonoBehaviour {
	BoxCollider boxCollider;
	void OnDrawGizmos()
	{
		if (boxCollider == null)
		{
			boxCollider = GetComponent<BoxCollider>();
		}
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(boxCollider.transform.position + boxCollider.center, boxCollider.size);
	}
}
