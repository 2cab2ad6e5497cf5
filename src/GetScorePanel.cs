/*
 * Spawns a kill-score popup from a prefab and slides it in from the left with a DOTween move;
 * Awake publishes the latest instance so other code can call CreatKillScore.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GetScorePanel : MonoBehaviour
{
    public static GetScorePanel instance;

    public GameObject getScorePanelPer;
    public GameObject headKill;
    public GameObject score;
    public Text headKillNum;
    public Text scoreText;
    GameObject getScorePanel;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CreatKillScore()
    {
        getScorePanel = Instantiate(getScorePanelPer);
        getScorePanel.SetActive(false);
        getScorePanel.transform.localPosition = new Vector3(-700, 138, 0);
        getScorePanel.transform.localScale = new Vector3(1, 1, 1);
        getScorePanel.SetActive(true);
        // The clone starts at x = -700 and travels 390 units to x = -310 in 0.1 seconds.
        getScorePanel.transform.DOLocalMoveX(-310, 0.1f);
    }
}
