/*
 * Drives the daily task panel: five task slots drawn from eleven tasks, plus a twelfth total task
 * that opens once all five are done. State lives in PlayerPrefs under keys built from the task
 * number n. Task{n} is a counter or baseline, Task{n}Num the target, Task{n}Done a reached flag
 * and tasklingqu{n} a collected flag, while DailyTask1 to DailyTask5 hold zero-based task ids.
 * Start fills the labels and shows the chosen slots, and Update re-derives the Done flags every
 * frame before calling judgeBtnActive to sync the buttons and the total task. Claiming goes
 * through clickAchievedReward or TotalTaskCLick, and both hand the reward to SetrewardPanle.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskPanel : MonoBehaviour
{

    /// <summary>
    /// Holds the last TaskPanel that ran Awake; nothing here clears it.
    /// </summary>
    public static TaskPanel instance;

    public Button backBtn;
    public Button achievedBtn;
    public Button unachieveBtn;

    /// <summary>
    /// Indexed by zero-based task id (0 to 10), not by daily slot; Start and ShowTasks activate
    /// DailyTask[id] for each of the five slots.
    /// </summary>
    public GameObject[] DailyTask;

    /// <summary>
    /// Matched to the GridTask children by position in Start, so its order must follow the child
    /// order.
    /// </summary>
    public Text[] TaskNumber;

    public Transform GridTask;

    /// <summary>
    /// Indexed by zero-based task id, so TaskBtn[i] belongs to the prefs Task{i+1}Done and
    /// tasklingqu{i+1}.
    /// </summary>
    public Button[] TaskBtn;

    [CNName("总任务")]
    public GameObject LastTask;
    public GameObject TotalTaskING;

    public Text CompleteTask;
    public Text RandomPoint;

    public Text pointTimes;
    /// <summary>
    /// Six slots for the counted tasks, in the order 1, 4, 5, 6, 10, 11: TXTMission shows the
    /// target and TXTCompleteMission shows the progress.
    /// </summary>
    public Text[] TXTMission;
    public Text[] TXTCompleteMission;

    public GameObject Totalcomplete;
    /// <summary>
    /// Reward tables for the tasks with variable rewards, each indexed by one entry of
    /// ChoiceLevelPanel.intance.TaskOfrandomNum (entries 0 to 5 for tasks 1, 4, 5, 6, 10, 11), so
    /// each entry must stay below its table's length.
    /// </summary>
    int[] Mission1rewardNumber = { 100, 200, 500, 1000 };
    /// <summary>
    /// Stored negative and negated wherever shown or awarded, so index 2 gives -10 and a label and
    /// diamond reward of 10.
    /// </summary>
    int[] Mission4rewardNumber = { -3, -5, -10 };
    int[] Mission5rewardNumber = { 250, 500, 2500 };
    int[] Mission6rewardNumber = { 300, 500 };
    int[] Mission10rewardNumber = { 150, 300, 750 };
    int[] Mission11rewardNumber = { -5, -10, -15 };
    /// <summary>
    /// Thirty-two labels picked by the MissionPoint pref in Start, so that pref must be 0 to 31.
    /// </summary>
    string[] RandTxtOfPint = { "Chapter 1,Point 1", "Chapter 1,Point 2", "Chapter 1,Point 3", "Chapter 1,Point 4", "Chapter 1,Point 5", "Chapter 1,Point 6",
            "Chapter 2,Point 1", "Chapter 2,Point 2", "Chapter 2,Point 3", "Chapter 2,Point 4", "Chapter 2,Point 5", "Chapter 2,Point 6", "Chapter 2,Point 7",
            "Chapter 3,Point 1", "Chapter 3,Point 2", "Chapter 3,Point 3", "Chapter 3,Point 4", "Chapter 3,Point 5", "Chapter 3,Point 6",
            "Chapter 4,Point 1", "Chapter 4,Point 2", "Chapter 4,Point 3", "Chapter 4,Point 4", "Chapter 4,Point 5", "Chapter 4,Point 6", "Chapter 4,Point 7",
            "Chapter 5,Point 1", "Chapter 5,Point 2", "Chapter 5,Point 3", "Chapter 5,Point 4", "Chapter 5,Point 5", "Chapter 5,Point 6"};

    void Awake()
    {
        // Logs two prefs before the instance is registered.
        Debug.Log("task4   =" + PlayerPrefs.GetInt("Task5"));
        Debug.Log("achieve   =" + PlayerPrefs.GetInt("Achievement8"));

        instance = this;
    }

    //按钮的状态 
    void judgeBtnActive()
    {

        // Covers buttons 0 to 10 only, because the twelfth task has no TaskBtn and is handled
        // below. The collected check comes first, so a task that is both done and collected shows
        // COMPLETE and stays unclickable.
        for (int i = 0; i < 11; i++)
        {
            string taskDonePrefName = "Task" + (i + 1).ToString() + "Done";
            string tasklingquIndex = ("tasklingqu" + (i + 1).ToString());

            if (PlayerPrefs.GetInt(tasklingquIndex) == 1)
            {
                TaskBtn[i].transform.GetChild(0).GetComponent<Text>().text = "COMPLETE";
                TaskBtn[i].GetComponent<Image>().enabled = false;
                TaskBtn[i].GetComponent<Button>().enabled = false;
            }
            else if (PlayerPrefs.GetInt(taskDonePrefName) == 1)
            {
                TaskBtn[i].GetComponent<Image>().enabled = true;
                TaskBtn[i].GetComponent<Button>().enabled = true;

            }
            else
            {
                TaskBtn[i].GetComponent<Image>().enabled = false;
                TaskBtn[i].GetComponent<Button>().enabled = false;

            }
        }

        string tasklingquIndex1 = ("tasklingqu" + (12).ToString());
        int TotalRewardNumber = 0;
        // Each DailyTask pref is a zero-based id, so the Done key adds one: a stored 3 checks
        // Task4Done. TotalRewardNumber ends as the count of the five slots whose task is done,
        // from 0 to 5.
        if (PlayerPrefs.GetInt("Task" + (1 + PlayerPrefs.GetInt("DailyTask1")).ToString() + "Done") == 1)
        {
            TotalRewardNumber += 1;
        }
        if (PlayerPrefs.GetInt("Task" + (1 + PlayerPrefs.GetInt("DailyTask2")).ToString() + "Done") == 1)
        {
            TotalRewardNumber += 1;
        }
        if (PlayerPrefs.GetInt("Task" + (1 + PlayerPrefs.GetInt("DailyTask3")).ToString() + "Done") == 1)
        {
            TotalRewardNumber += 1;
        }
        if (PlayerPrefs.GetInt("Task" + (1 + PlayerPrefs.GetInt("DailyTask4")).ToString() + "Done") == 1)
        {
            TotalRewardNumber += 1;
        }
        if (PlayerPrefs.GetInt("Task" + (1 + PlayerPrefs.GetInt("DailyTask5")).ToString() + "Done") == 1)
        {
            TotalRewardNumber += 1;
        }

        // Counts 1 to 4 show the number and keep the in-progress view. A count of 0 falls to
        // default, which also keeps that view but leaves the CompleteTask text as it was.
        switch (TotalRewardNumber)
        {
            case 1:
                CompleteTask.text = "1";
               
                setTotaltaskFalse();
                break;
            case 2:
                CompleteTask.text = "2";
               
                setTotaltaskFalse();
                break;
            case 3:
                CompleteTask.text = "3";
               
                setTotaltaskFalse();
                break;
            case 4:
                CompleteTask.text = "4";
               
                setTotaltaskFalse();
                break;
            case 5:
                CompleteTask.text = "5";

                // With all five tasks done and the total reward not yet taken, Task12Done is set
                // and the claimable LastTask object is shown. Once the reward is taken, nothing
                // changes here and the check below takes over.
                if (PlayerPrefs.GetInt("tasklingqu12") == 1)
                {
                }
                else
                {
                    PlayerPrefs.SetInt("Task12Done", 1);
                    LastTask.SetActive(true);
                    Totalcomplete.SetActive(false);
                    TotalTaskING.SetActive(false);

                }
                break;
            default:
                setTotaltaskFalse();
                break;
        }
        // Runs after the switch, so a taken total reward always ends on the Totalcomplete view,
        // whatever the count was.
        if (PlayerPrefs.GetInt(tasklingquIndex1) == 1)
        {
            LastTask.SetActive(false);
            Totalcomplete.SetActive(true);
            TotalTaskING.SetActive(false);

        }
    }

    /// <summary>
    /// Shows only the in-progress object for the total task.
    /// </summary>
    void setTotaltaskFalse()
    {
        LastTask.SetActive(false);
        Totalcomplete.SetActive(false);
        TotalTaskING.SetActive(true);
    }
    // Use this for initialization
    void Start()
    {
        // Runs before the labels below, which overwrite button text with reward amounts; the later
        // calls from Update put COMPLETE back on collected buttons.
        judgeBtnActive();

        RandomPoint.text = RandTxtOfPint[PlayerPrefs.GetInt("MissionPoint")];
        pointTimes.text = PlayerPrefs.GetInt("Task6Num").ToString();
        for (int i = 0; i < 5; i++)
        {

            string currentDailyTaskIndex = "DailyTask" + (i+1).ToString();
            // Only ids 0, 3, 4, 5, 9 and 10 carry counters and variable rewards. Other ids have
            // fixed rewards set in clickAchievedReward and only need their object shown below.
            switch (PlayerPrefs.GetInt(currentDailyTaskIndex))
            {
                case 0:
                    TaskBtn[0].transform.GetChild(0).GetComponent<Text>().text = Mission1rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[0]].ToString();
                    TXTMission[0].text = PlayerPrefs.GetInt("Task1Num").ToString();
                    TXTCompleteMission[0].text = PlayerPrefs.GetInt("Task1").ToString();
                    break;
                case 3:
                    // Example: a TaskOfrandomNum[1] of 1 picks -5, which is shown as 5.
                    TaskBtn[3].transform.GetChild(0).GetComponent<Text>().text = (-1*Mission4rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[1]]).ToString();
                    TXTMission[1].text = PlayerPrefs.GetInt("Task4Num").ToString();
                    TXTCompleteMission[1].text = PlayerPrefs.GetInt("Task4").ToString();
                    break;
                case 4:
                    TaskBtn[4].transform.GetChild(0).GetComponent<Text>().text = Mission5rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[2]].ToString();
                    TXTMission[2].text = PlayerPrefs.GetInt("Task5Num").ToString();
                    TXTCompleteMission[2].text = PlayerPrefs.GetInt("Task5").ToString();
                    break;
                case 5:
                    TaskBtn[5].transform.GetChild(0).GetComponent<Text>().text = Mission6rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[3]].ToString();
                    TXTMission[3].text = PlayerPrefs.GetInt("Task6Num").ToString();
                    TXTCompleteMission[3].text = PlayerPrefs.GetInt("Task6").ToString();
                    break;
                case 9:
                    TaskBtn[9].transform.GetChild(0).GetComponent<Text>().text = Mission10rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[4]].ToString();
                    TXTMission[4].text = PlayerPrefs.GetInt("Task10Num").ToString();
                    TXTCompleteMission[4].text = PlayerPrefs.GetInt("Task10").ToString();
                    break;
                case 10:
                    TaskBtn[10].transform.GetChild(0).GetComponent<Text>().text = (-1 * Mission11rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[5]]).ToString();
                    TXTMission[5].text = PlayerPrefs.GetInt("Task11Num").ToString();
                    TXTCompleteMission[5].text = PlayerPrefs.GetInt("Task11").ToString();
                    break;
                default:
                    break;
            }

            DailyTask[PlayerPrefs.GetInt(currentDailyTaskIndex)].SetActive(true);
        }

        // Numbers the visible tasks 1, 2, 3 in child order. k advances for every child but Num
        // only for active ones, so with children off, on, off, on, TaskNumber[1] and TaskNumber[3]
        // get 1 and 2 and the hidden children's labels are left alone.
        int Num = 1;
        int k = 0;
        foreach (Transform tr in GridTask)
        {
            if (tr.gameObject.activeSelf == true)
            {
                TaskNumber[k].text = Num.ToString();
                Num++;
            }
            k++;
        }
        // Both tab buttons share OnButtonClick, which tells them apart by the clicked object.
        EventTriggerListener.Get(achievedBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(unachieveBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

    }

    /// <summary>
    /// Clears the counter, collected flag and done flag of all twelve tasks; the targets
    /// (Task{n}Num) and the DailyTask picks are kept.
    /// </summary>
    void ResetTask()
    {
        for (int i = 0; i < 12; i++)
        {
            string taskIndex = "Task" + (i + 1).ToString();
            string tasklingquIndex = ("tasklingqu" + (1 + i).ToString());
            string taskDonePrefName = "Task" + (i + 1).ToString() + "Done";
            PlayerPrefs.SetInt(taskIndex, 0);
            PlayerPrefs.SetInt(tasklingquIndex, 0);
            PlayerPrefs.SetInt(taskDonePrefName, 0);
        }
    }

    /// <summary>
    /// Paired with the removal in OnDisable, so this panel's SetBack sits in UIManager.PanelAction
    /// only while the panel is active.
    /// </summary>
    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }
    // Update is called once per frame
    void Update()
    {
        TXTMission[0].text = PlayerPrefs.GetInt("Task1Num").ToString();
        TXTCompleteMission[0].text = PlayerPrefs.GetInt("Task1").ToString();
        TXTMission[1].text = PlayerPrefs.GetInt("Task4Num").ToString();
        // Tasks 4 and 5 measure progress as a cumulative achievement counter minus a baseline
        // stored in Task4 or Task5, shown capped at the target. With Achievement9 at 12, Task4 at
        // 10 and Task4Num at 5, the label shows 2. At 17 the difference of 7 reaches the target,
        // so 5 is shown and Task4Done is set below.
        if (PlayerPrefs.GetInt("Achievement9") - PlayerPrefs.GetInt("Task4") < PlayerPrefs.GetInt("Task4Num"))
        {
            TXTCompleteMission[1].text = (PlayerPrefs.GetInt("Achievement9") - PlayerPrefs.GetInt("Task4")).ToString();
        }
        else
        {
            TXTCompleteMission[1].text = PlayerPrefs.GetInt("Task4Num").ToString();
        }
        TXTMission[2].text = PlayerPrefs.GetInt("Task5Num").ToString();
        if (PlayerPrefs.GetInt("Achievement8") - PlayerPrefs.GetInt("Task5") < PlayerPrefs.GetInt("Task5Num"))
        {
            TXTCompleteMission[2].text = (PlayerPrefs.GetInt("Achievement8") - PlayerPrefs.GetInt("Task5")).ToString();
        }
        else
        {
            TXTCompleteMission[2].text = PlayerPrefs.GetInt("Task5Num").ToString();
        }
        TXTMission[3].text = PlayerPrefs.GetInt("Task6Num").ToString();
        TXTCompleteMission[3].text = PlayerPrefs.GetInt("Task6").ToString();
        TXTMission[4].text = PlayerPrefs.GetInt("Task10Num").ToString();
        TXTCompleteMission[4].text = PlayerPrefs.GetInt("Task10").ToString();
        TXTMission[5].text = PlayerPrefs.GetInt("Task11Num").ToString();
        TXTCompleteMission[5].text = PlayerPrefs.GetInt("Task11").ToString();

        // A counted task is done when its counter reaches the target and is non-zero, so a target
        // of 0 with no progress does not count; tasks 2, 3, 7, 8 and 9 need only a positive
        // counter. These flags are only ever set to 1 here, and they are re-checked every frame.
        if (PlayerPrefs.GetInt("Task1") >= PlayerPrefs.GetInt("Task1Num") && PlayerPrefs.GetInt("Task1") != 0)
        {
            PlayerPrefs.SetInt("Task1Done", 1);
        }
        if (PlayerPrefs.GetInt("Task2") > 0)
        {
            PlayerPrefs.SetInt("Task2Done", 1);
        }
        if (PlayerPrefs.GetInt("Task3") > 0)
        {
            PlayerPrefs.SetInt("Task3Done", 1);
        }
        if (PlayerPrefs.GetInt("Achievement9") - PlayerPrefs.GetInt("Task4") >= PlayerPrefs.GetInt("Task4Num"))
        {
            PlayerPrefs.SetInt("Task4Done", 1);
        }
        if (PlayerPrefs.GetInt("Achievement8") - PlayerPrefs.GetInt("Task5") >= PlayerPrefs.GetInt("Task5Num"))
        {
            PlayerPrefs.SetInt("Task5Done", 1);
        }
        if (PlayerPrefs.GetInt("Task6") >= PlayerPrefs.GetInt("Task6Num") && PlayerPrefs.GetInt("Task6") != 0)
        {
            PlayerPrefs.SetInt("Task6Done", 1);
        }
        if (PlayerPrefs.GetInt("Task7") > 0)
        {
            PlayerPrefs.SetInt("Task7Done", 1);
        }
        if (PlayerPrefs.GetInt("Task8") > 0)
        {
            PlayerPrefs.SetInt("Task8Done", 1);
        }
        if (PlayerPrefs.GetInt("Task9") > 0)
        {
            PlayerPrefs.SetInt("Task9Done", 1);
        }
        if (PlayerPrefs.GetInt("Task10") >= PlayerPrefs.GetInt("Task10Num") && PlayerPrefs.GetInt("Task10") != 0)
        {
            PlayerPrefs.SetInt("Task10Done", 1);
        }
        if (PlayerPrefs.GetInt("Task11") >= PlayerPrefs.GetInt("Task11Num") && PlayerPrefs.GetInt("Task11") != 0)
        {
            PlayerPrefs.SetInt("Task11Done", 1);
        }
        // Runs last, so the buttons and the total task reflect the flags just set.
        judgeBtnActive();
    }
    void OnDisable()
    {
        // The count check avoids touching an empty list; Remove takes out the SetBack delegate
        // added in OnEnable.
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Only one branch runs per click.
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == achievedBtn.gameObject)
        {
            SetAchieved();
        }
        else if (go == unachieveBtn.gameObject)
        {
            SetUnachieve();
        }
    }

    /// <summary>
    /// Hides the panel, which also runs OnDisable and takes SetBack out of PanelAction.
    /// </summary>
    public void SetBack()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tabs: of today's five tasks, show only the achieved ones (done or collected) or only the
    /// others.
    /// </summary>
    public void SetAchieved()
    {
        ShowTasks(true);
    }
    void ShowTasks(bool achieved)
    {
        for (int i = 1; i <= 5; i++)
        {
            int id = PlayerPrefs.GetInt("DailyTask" + i);
            // A slot is shown when its achieved state matches the tab; for id 4 that state is
            // Task5Done or tasklingqu5 equal to 1.
            DailyTask[id].SetActive(achieved == (PlayerPrefs.GetInt("Task" + (id + 1) + "Done") == 1 || PlayerPrefs.GetInt("tasklingqu" + (id + 1)) == 1));
        }
    }
    public void TotalTaskCLick()
    {
        // Marks the total task collected before the reward opens, so judgeBtnActive keeps the
        // Totalcomplete view on later frames. The reward is 10, with picture 0 and type
        // WatchVideoGetDiamond.
        string tasklingquIndex = ("tasklingqu" + (12).ToString());
        PlayerPrefs.SetInt(tasklingquIndex, 1);
        Totalcomplete.SetActive(true);
        LastTask.SetActive(false);
        SetrewardPanle(0, AwardType.WatchVideoGetDiamond, 10);
    }
    public void SetUnachieve()
    {
        ShowTasks(false);
    }
    public void SetrewardPanle(int picIndex, AwardType rewardtype, int rewardNum)
    {
        // Writes the picture index, amount and type into DataManager.Instance, then opens the
        // award page through UIManager.
        DataManager.Instance.gunsp = picIndex;
        DataManager.Instance.awardNum = rewardNum;
        DataManager.Instance.awardtype = rewardtype;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
    }
    public void clickAchievedReward(int index)
    {
        int diamondNum = 0;
        int goldNum = 0;
        // index is the zero-based task id, as for TaskBtn. Variable rewards come from the tables
        // through the same TaskOfrandomNum entries that Start used for the labels, so the award
        // matches the label. The other rewards are fixed: 500, 300, 200 and 100 gold for ids 1, 2,
        // 6 and 7, and 5 diamonds for id 8. Gold uses picture 3 and diamonds use picture 0.
        switch (index)
        {
            case 0:
                SetrewardPanle(3, AwardType.BuyGold, Mission1rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[0]]);
                goldNum += Mission1rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[0]];

                break;
            case 1:
                SetrewardPanle(3, AwardType.BuyGold, 500);
                goldNum += 500;
                break;
            case 2:
                SetrewardPanle(3, AwardType.BuyGold, 300);
                goldNum += 300;
                break;
            case 3:
                SetrewardPanle(0, AwardType.BuyDiamond, -1 * Mission4rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[1]]);
                diamondNum += (-1 * Mission4rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[1]]);
                break;
            case 4:
                SetrewardPanle(3, AwardType.BuyGold, Mission5rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[2]]);
                goldNum += Mission5rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[2]];
                break;
            case 5:
                SetrewardPanle(3, AwardType.BuyGold, Mission6rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[3]]);
                goldNum += Mission6rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[3]];
                break;
            case 6:
                SetrewardPanle(3, AwardType.BuyGold, 200);
                goldNum += 200;
                break;
            case 7:
                SetrewardPanle(3, AwardType.BuyGold, 100);
                goldNum += 100;
                break;
            case 8:
                SetrewardPanle(0, AwardType.BuyDiamond, 5);
                diamondNum += 5;
                break;
            case 9:
                SetrewardPanle(3, AwardType.BuyGold, Mission10rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[4]]);
                goldNum += Mission10rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[4]];
                break;
            case 10:
                SetrewardPanle(0, AwardType.BuyDiamond, -1 * Mission11rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[5]]);
                diamondNum += (-1 * Mission11rewardNumber[ChoiceLevelPanel.intance.TaskOfrandomNum[5]]);
                break;
        }
        // Makes the button unclickable at once instead of waiting for the next judgeBtnActive.
        TaskBtn[index].transform.GetChild(0).GetComponent<Text>().text = "COMPLETE";
        TaskBtn[index].transform.GetComponent<Button>().enabled = false;
        TaskBtn[index].transform.GetComponent<Image>().enabled = false;
        string tasklingquIndex = ("tasklingqu" + (1 + index).ToString());
        string taskDonePrefName = "Task" + (1 + index).ToString() + "Done";
        // Sets the collected flag and clears the Done flag. Update sets Done again while the
        // task's condition still holds, and judgeBtnActive tests the collected flag first, so the
        // button stays on COMPLETE.
        PlayerPrefs.SetInt(tasklingquIndex, 1);
        PlayerPrefs.SetInt(taskDonePrefName, 0);
    }
}
