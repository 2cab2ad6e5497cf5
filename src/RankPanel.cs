/*
 * Shows a simulated endless-mode leaderboard of ten rows with the player fixed in the fifth row.
 * It also shows a diamond reward based on the endless wave reached and a claim button that opens
 * on a cycle. Awake restores the cycle start from PlayerPrefs, and OnEnable sets the button and
 * then either draws new neighbour rows and saves them with SetRankjilu or redraws the saved ones
 * with Getrankjilu. ClickGetBtn pays the same reward through DataManager and restarts the cycle.
 * rankFa needs at least ten children, each with a RankItem.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : MonoBehaviour {
    public GameObject rankItemPrefab;
    public Transform rankFa;
    /// <summary>
    /// Start of the current claim cycle, loaded in Awake and reset by ClickGetBtn.
    /// </summary>
    DateTime timesNow;
    public GameObject GetBtn;
    int lastScore;
    
    void Awake()
    {
         // The start is kept across launches (ticks in "RankStart") and starts again at a claim.
         if (PlayerPrefs.GetString("RankStart") == "") PlayerPrefs.SetString("RankStart", DateTime.Now.Ticks.ToString());
         timesNow=new DateTime(long.Parse(PlayerPrefs.GetString("RankStart")));
    }
    void OnEnable()
    {
        // The button shows from day 8 to day 29 of each 30-day cycle, since Days % 360 % 30 equals
        // Days % 30. Example: 10 days gives 10, so it is shown; 35 days gives 5, so it is hidden.
        if ((DateTime.Now - timesNow).Days % 360 % 30 > 7)
        {
            GetBtn.transform.GetComponent<Image>().enabled = true;
            GetBtn.transform.GetComponent<Button>().enabled = true;
        }
        else
        {
            GetBtn.transform.GetComponent<Image>().enabled=false;
            GetBtn.transform.GetComponent<Button>().enabled = false;
        }
        
       
        // With no wave reached every row is hidden and the reward text stays as it was; the button
        // state set above still applies.
        if(DataManager.Instance.getEndlessPoint()<1)
        {
            foreach (Transform item in rankFa)
            {
                item.gameObject.SetActive(false) ;
            }
            return;
        }
 
        // Rows hidden by an earlier opening with no wave show again.
        foreach (Transform item in rankFa)
        {
            item.gameObject.SetActive(true);
        }
      
        int reward;
      
        // Reward by wave w is 5w below 10, 50 + 10(w - 9) up to 19, 150 + 20(w - 19) up to 24, and
        // 250 + 30(w - 24) after that. Example: w 9 gives 45, w 10 gives 60, w 20 gives 170 and w
        // 25 gives 280. ClickGetBtn repeats this formula, so both must change together.
        if (DataManager.Instance.getEndlessPoint()<10)
        {
            reward =5* DataManager.Instance.getEndlessPoint();
        }
        else if (DataManager.Instance.getEndlessPoint()<20)
        {
            reward = 50+10 * (DataManager.Instance.getEndlessPoint()-9);
        }
        else if (DataManager.Instance.getEndlessPoint() < 25)
        {
            reward = 150+20 * (DataManager.Instance.getEndlessPoint()-19);
        }
        else
        {
            reward = 250+30 * (DataManager.Instance.getEndlessPoint()-24);
        }
       TXTreward.text = reward.ToString();
      
        // New rows are drawn when the wave beats the one saved at the last draw or when the stored
        // day of the month differs from today's; otherwise the saved rows are shown.
        if (DataManager.Instance.getEndlessPoint() > DataManager.Instance.getberforeEndlessPoint()|| PlayerPrefs.GetInt("RankToday")!= DateTime.Now.Day)
        {
            PlayerPrefs.SetInt("RankToday", DateTime.Now.Day);
            // Random.Range on ints excludes its upper bound, so for wave 10 the player's rank
            // falls in 38000 to 39999; a higher wave gives a lower rank number.
            int curR = UnityEngine.Random.Range((30 - DataManager.Instance.getEndlessPoint() - 1) * 2000, (30 - DataManager.Instance.getEndlessPoint()) * 2000);
            DataManager.Instance.SetberforeEndlessPoint(DataManager.Instance.getEndlessPoint());
            // Rows 0 to 3 are drawn first, each in [previous - 1000, previous) starting from total
            // + 5000, so row 3 stays above total + 1000 and therefore above the player.
            int maxScore = PlayerPrefs.GetInt("EndlessTotalScore") + 5000;

            for (int i = 0; i < 10; i++)
            {
                GameObject itempan = rankFa.GetChild(i).gameObject;
                if (i == 4)
                {
                    itempan.transform.GetComponent<RankItem>().Ranking.text = curR.ToString();
                    itempan.transform.GetComponent<RankItem>().rankId.text = DataManager.Instance.GetUID();
                    itempan.transform.GetComponent<RankItem>().rankWave.text = DataManager.Instance.getEndlessPoint().ToString();
                    itempan.transform.GetComponent<RankItem>().rankScore.text = PlayerPrefs.GetInt("EndlessTotalScore").ToString();
                    maxScore = PlayerPrefs.GetInt("EndlessTotalScore");
                    PlayerPrefs.SetInt("CurRanking", curR);
                    SetRankjilu(i, DataManager.Instance.GetUID(), DataManager.Instance.getEndlessPoint().ToString(), PlayerPrefs.GetInt("EndlessTotalScore").ToString());
                }
                else
                {
                    if (i < 4)
                    {
                        int score = UnityEngine.Random.Range(maxScore - 1000, maxScore);
                        itempan.transform.GetComponent<RankItem>().rankScore.text = score.ToString();
                       
                        maxScore = score;
                        
                        // Ranks run consecutively around the player: with curR 38500, row 0 shows
                        // 38496 and row 9 shows 38505.
                        itempan.transform.GetComponent<RankItem>().Ranking.text = (curR - (4 - i)).ToString();
                        // The key is drawn from 0 to Count - 1 and used as a rank id, so
                        // rankConfigData ids must cover that range or the lookup throws
                        // KeyNotFoundException.
                        int nameKey = UnityEngine.Random.Range(0, ConfigData.Instance().rankConfigData.Count);
                        itempan.transform.GetComponent<RankItem>().rankId.text = ConfigData.Instance().rankConfigData[nameKey].name;
                        itempan.transform.GetComponent<RankItem>().rankWave.text = DataManager.Instance.getEndlessPoint().ToString();
                        SetRankjilu(i, ConfigData.Instance().rankConfigData[nameKey].name, DataManager.Instance.getEndlessPoint().ToString(), score.ToString());
                    }

                    if (i > 4)
                    {
                        // Scores below the player are clamped at 0.
                        int score = Math.Max(0, UnityEngine.Random.Range(maxScore - 1000, maxScore));
                        itempan.transform.GetComponent<RankItem>().rankScore.text = score.ToString();
                        maxScore = score;
                        
                        itempan.transform.GetComponent<RankItem>().Ranking.text = (curR + (i - 4)).ToString();
                        int nameKey = UnityEngine.Random.Range(0, ConfigData.Instance().rankConfigData.Count);
                        itempan.transform.GetComponent<RankItem>().rankId.text = ConfigData.Instance().rankConfigData[nameKey].name;
                        itempan.transform.GetComponent<RankItem>().rankWave.text = DataManager.Instance.getEndlessPoint().ToString();
                        SetRankjilu(i, ConfigData.Instance().rankConfigData[nameKey].name, DataManager.Instance.getEndlessPoint().ToString(), score.ToString());
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject itempan = rankFa.GetChild(i).gameObject;
                // Rebuilds the same consecutive ranks from the saved CurRanking, with row 4 at
                // CurRanking itself.
                itempan.transform.GetComponent<RankItem>().Ranking.text = (PlayerPrefs.GetInt("CurRanking") - 4 + i).ToString();
                itempan.transform.GetComponent<RankItem>().rankId.text = Getrankjilu(i,1);
                itempan.transform.GetComponent<RankItem>().rankWave.text = Getrankjilu(i, 2);
                itempan.transform.GetComponent<RankItem>().rankScore.text = Getrankjilu(i, 3);
            }
        }
    }

    /// <summary>
    /// Saves one row's name, wave and score under RankItem{index}id, RankItem{index}wave and
    /// RankItem{index}score, the keys Getrankjilu reads back.
    /// </summary>
    void SetRankjilu(int index,string nameId, string Maxwave, string Score)
    {
        string RankItemId = "RankItem" + index.ToString();
        PlayerPrefs.SetString(RankItemId + "id", nameId);
        PlayerPrefs.SetString(RankItemId + "wave",Maxwave);
        PlayerPrefs.SetString(RankItemId + "score", Score);
    }
    /// <summary>
    /// whi 1 returns the name, 2 returns the wave, and any other value returns the score.
    /// </summary>
    string Getrankjilu(int index,int whi)
    {
        string RankItemId = "RankItem" + index.ToString();
        if (whi==1)
        {
            return PlayerPrefs.GetString(RankItemId + "id");
        }
        else if (whi == 2)
        {
            return PlayerPrefs.GetString(RankItemId + "wave") ;
        }
        else 
        {
            return PlayerPrefs.GetString(RankItemId + "score");
        }
       
    }

    // Update is called once per frame
    void Update() {

    }
    public Text TXTreward;
    /// <summary>
    /// Grants the wave-based reward as a diamond award and opens the award page; the claim hides
    /// the button and starts the wait again.
    /// </summary>
    public void ClickGetBtn()
    {
        int reward;
       
        if (DataManager.Instance.getEndlessPoint() < 10)
        {
            reward = 5 * DataManager.Instance.getEndlessPoint();
        }
        else if (DataManager.Instance.getEndlessPoint() < 20)
        {
            reward = 50 + 10 * (DataManager.Instance.getEndlessPoint() - 9);
        }
        else if (DataManager.Instance.getEndlessPoint() < 25)
        {
            reward = 150 + 20 * (DataManager.Instance.getEndlessPoint() - 19);
        }
        else
        {
            reward = 250 + 30 * (DataManager.Instance.getEndlessPoint() - 24);
        }
        // Restarting the cycle both in PlayerPrefs and in timesNow keeps the button hidden for the
        // next eight days.
        PlayerPrefs.SetString("RankStart", DateTime.Now.Ticks.ToString());
        timesNow = DateTime.Now;
        GetBtn.transform.GetComponent<Image>().enabled = false;
        GetBtn.transform.GetComponent<Button>().enabled = false;
        DataManager.Instance.gunsp = 0;
        // The amount and type are handed over through DataManager fields before the award panel is
        // opened.
        DataManager.Instance.awardNum = reward;
        DataManager.Instance.awardtype = AwardType.BuyDiamond;
        Singleton<UIManager>.mInstance.OpenUI( EnumUIType.AwardPagePanel);
        
    }


}
