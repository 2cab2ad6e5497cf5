using UnityEngine;

public class unlockmask : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame until the parent GunInfo reports the gun as bought, then hides this
        // mask. A parent without GunInfo throws here.
        if (transform.parent.GetComponent<GunInfo>().isAlreadyBuy)
        {
            gameObject.SetActive(false);
        }
	}
}
