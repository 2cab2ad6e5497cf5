using UnityEngine;

public class getZombieHead : MonoBehaviour
{
    public static getZombieHead instance;
    public GameObject zombiesHead;
    public Animator animator;
    public GameObject leftEyeShine;

    public GameObject rightEyeShine;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so scripts reading instance before then see null; the last object to start
        // wins.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
