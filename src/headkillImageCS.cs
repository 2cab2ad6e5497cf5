using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class headkillImageCS : MonoBehaviour
{
    public int headkillNum;
    public Text Headkill;
    // Start is called before the first frame update
    private void Awake()
    {
        
    }
    void Start()
    {
        // For example, a count of 3 shows "X3"; the count must be set before Start.
        Headkill.text = "X" + headkillNum.ToString() ;
        // Requires a DOTweenAnimation on the text object.
        Headkill.transform.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
