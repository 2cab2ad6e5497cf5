/*
 * Runs the in-level HUD for a first-person shooter: it moves an on-screen crosshair from slide
 * input and fires through CameraManager, and it draws ammo digits, life icons, boss bars, score
 * popups and headshot-streak icons. Update is the per-frame driver. It ramps crosshair speed,
 * times the streak reward, shows queued dialogs one at a time, steps the slow-motion head-lock
 * skill through its camera, marker and reset phases, ticks role 1's regeneration, and repeats fire
 * while attack is held. ShowRoleInit, called from Start, sets the static instance and registers
 * the slide handlers, so input and other scripts depend on Start having run. A headshot streak
 * flows from ShowScoreAndHead to SetContinueHeakillImage, which on the sixth hit raises the
 * selected gun's damage in the shared gun config; Update restores that damage when the reward time
 * runs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Assets.Scripts.Data;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityStandardAssets.ImageEffects;
using com.google.dos.dot.gmg.puzzle;



public class GamePanel : MonoBehaviour
{
    /// <summary>
    /// Queue of pending interactive dialogs. Update shows entry 0 only while no dialog is up, and
    /// waitDidapper removes entry 0 after its display time, so entries appear strictly in order.
    /// </summary>
    public List<dialogContent> DialogContentList = new List<dialogContent>();
    public GameObject FirstGunPrefab;
    public GameObject FightBtn;
    public GameObject ChangeGun;
    public GameObject PauseBtn;
    public GameObject ChangeBullit;
    public GameObject ChangeBulletBtn;
    public GameObject Skill1Btn;
    public GameObject Skill2Btn;
    public GameObject bloods;
    public Camera Main_Camera;
    public GameObject BaotouFla;
    public Image Skill1;
    public Image Skill2;
    public Sprite[] Skill1Image;
    public Sprite[] Skill2Image;
    public GameObject R2SkillCD;
    public GameObject R2SkillBan;

    /// <summary>
    /// Set in ShowRoleInit rather than Awake, so it is null until Start has run; ShowAimPoint2
    /// reads gunI through it.
    /// </summary>
    public static GamePanel instance;
    /// <summary>
    /// Positioned in a 960 by 540 reference space; SetCrossStarPos clamps it inside the offset
    /// margins and converts it to screen pixels.
    /// </summary>
    public RectTransform crossStar;      
    public Transform bulletNumTran;
    public GameObject effectBullet;
    public SlideEventTrigger slideEventTrigger;
    /// <summary>
    /// Start sets this to 0 and Update raises it by 0.05 each frame up to the stored preference
    /// times 2 plus 0.5. With the default preference 0.3 the target is 1.1, reached after roughly
    /// 22 frames, so the crosshair starts slow after each Start.
    /// </summary>
    public float crossStarMoveSpeed;
    /// <summary>
    /// The four offsets are fractions of the reference size kept as margin. For example, offsetLeft
    /// 0.1 stops x at 96 and offsetRight 0.1 stops it at 864.
    /// </summary>
    public float offsetLeft;
    public float offsetRight;
    public float offsetUp;
    public float offsetDown;    
    public GameObject gamePauseImg;
    public GameObject notGamePauseImg;    
    public GameObject pausePanel;
    public Image[] aimPoint;
    /// <summary>
    /// Indexed by the current gun's crossType in ShwoCrossType; each entry's aimPointImg must hold
    /// at least as many sprites as aimPoint has images.
    /// </summary>
    public GunCrossType[] gunCrossTypes;//0 shoot 1 sword 2 boom
    bool isAttack;
    public float timeCD;
    public GameObject headKill;
    public GameObject nomoreKill;
    [CNName( "爆头图标")]
    public GameObject[] headKillImg;
    public GameObject roleHurt;

    //===========================
    private GameObject beCreatObj;
    private int headkillnumber;
    private int nomorenumber;
    /// <summary>
    /// Delay between the last head marker and the camera reset. Update lowers it by 0.01 per frame,
    /// so 0.2 lasts about 20 frames; waitHeadSh puts it back to 0.2 when the skill ends.
    /// </summary>
    private float temptime = 0.2f;

    /// <summary>
    /// Read from the role config's HpAdd at the player's level. It is used two ways: as the HP that
    /// role 0's CureSkill restores, and as the regeneration period in seconds for role 1 in Update.
    /// </summary>
    public int RecoverHpNum;
    private float Role2_Skill2_CD;

    public Text awardTime;
    public DateTime StartTimes;
    public bool isAddcrossStarMoveSpeed;

    public GameObject Role2Skill2BAN;
    public Text Role2SkiCDing;

    /// <summary>
    /// Streak window in seconds. Each headshot inside the window sets it back to 2; Update counts
    /// it down only while a streak is running and the sixth-kill reward is not active.
    /// </summary>
    public float continueShottime = 2;
    bool isRestartShot = true;
    public bool isRestartheadShot = true;

    private bool isDisplayDialog;//当交互对话正在显示时禁止新的交互对话弹出

    public Vector3 roleHurtStartVet;
    public Vector3 roleHurtOverVet;

    public int killScore;
    public int headKillNum;
    [CNName("爆头击杀图标展示")]
    public GameObject BaotouKillIma;
    [CNName("爆头击杀个数展示")]
    public Text heakillNumber;

    /// <summary>
    /// Length of the current headshot streak; ShowScoreAndHead sets it to 1 on a headshot after the
    /// window has expired, and raises it by one on a headshot inside the window.
    /// </summary>
    int continueHeadShotNum = 0;

    bool isContinueshot = false;

    bool isstartShot = false;

    public GameObject GhostLefteye;
    public GameObject Ghostrighteye;
    public Text rightEyeTime;

    bool isHeadShotOver = false;

    [CNName("六杀爆头奖励时间")]
    public float headRewardTime = 6.9999f;
    [CNName("火-特效")]
    public GameObject FireEffect;
    public Sprite[] baotouImageChange;
    /// <summary>
    /// Set when the sixth-kill tween finishes. Update's end-of-reward branch runs once, when this
    /// is set and headRewardTime reaches zero, then clears it.
    /// </summary>
    bool StartDaojishi = false;
    // 六杀奖励加成的枪配置和加成前的伤害，奖励结束时还原
    Gun_Data headRewardGun;
    int headRewardDamage;

    bool isSixKIll = false;
    public bool isClick = true;
    private bool isCanGatlinSkill = true;

    private Vector2 tempV2;
    private Vector3 curMousePos;

    public float aimPointTime;
    public int gunI ;
    public GameObject gatlinSkill;
    public GameObject cureSkill;
    public GameObject shadow;
    public float gatlinSkilltime;
    private bool isCanSwitchGun;


    public GameObject BaotouPrefab;
    bool IsclickSkill = false;
    /// <summary>
    /// Field-of-view steps per frame for the head-lock skill: camSpeed1 narrows the view, camSpeed2
    /// widens it back, and camSpeed3 eases it down to 60 at the end.
    /// </summary>
    float camSpeed1 = 1.3f;
    float camSpeed2 = 1;
    float camSpeed3 = 2.4f;
    public float BGMInitialVolue;
    /// <summary>
    /// Switches SetMainCameraMove from narrowing to widening once the field of view drops below 48.
    /// </summary>
    bool DeletaFieldview = false;
    bool IsStop = false;
    /// <summary>
    /// Index into LevelEnemys of the next enemy that SetHeadShootImage marks.
    /// </summary>
    int headlockNum = 0;
    /// <summary>
    /// Lowered by 0.01 per frame in SetHeadShootImage; starting from 0.1 it spawns a head marker
    /// roughly every 11 frames.
    /// </summary>
    float CreatheadLockTime = 0.1f;
    bool IsCreatHeadlockOver = false;
    /// <summary>
    /// Enemy count when the head-lock skill starts; waitHeadSh fires exactly this many shots.
    /// </summary>
    public int liuEnemyCount;
    public bool isUseSkill;
    public Transform gatlinSkillTran;
    public GameObject skillTime;

    private int i = 0;
    public bool IsclickSwitch = false;

    public HandState handState;

    public Sprite[] bulletSprite;
    public GameObject bullteNum;
    public int isGuncombo = 0;
    /// <summary>
    /// Unscaled time of the last automatic shot; CheckAttack fires again once more than 0.02
    /// seconds have passed since then.
    /// </summary>
    private float time;
    public bool isEnterAttack = false;
    //===============
    public float moveTime1;
    public float moveTime2;
    public float destroyTime;
    public Vector3 headKillStartVet;
    [CNName("爆头图标初始位置")]
    public Vector3 headKillImgStartVet;
    public Vector3 nomoreKillStartVet;
    public Vector3 headKillOverVet;
    public Vector3 headKillImgOvetVet;
    public Vector3 nomoreKillOverVet;
    public float DownVety;
    /// <summary>
    /// Every kill-score popup created by CreatNomoreKill is appended here.
    /// </summary>
    public List<GameObject> scoreList = new List<GameObject>();

    public List<GameObject> scoreObj = new List<GameObject>();
    public GameObject headKillObj;
    public bool resetTime;
    //===============
    public TeachStep teachStep1;
    public TeachStep teachStep2;
    public TeachStep teachStep3;
    public TeachStep teachStep4;
    //===================
    public List<GameObject> bloodList = new List<GameObject>();
    /// <summary>
    /// Flash icons shown for half a second at the indices just above the remaining life to mark
    /// lost HP.
    /// </summary>
    public List<GameObject> boomBloodList = new List<GameObject>();
    int bloodCount;
    public GameObject numberObj;
    public Sprite[] scoreNums;
    public Sprite[] headKillNums;

    public Transform bossBlood;
    public Transform bossArmor;
    public GameObject BossHeadImg;
    public Transform bossName;

    public GameObject coinEfect;

    /// <summary>
    /// Kill counts for waves 1 to 8, raised in ShowScoreAndHead; SetAwardlevelAward adds all eight
    /// to the base reward.
    /// </summary>
    int oneEnemyNum;
    int twoEnemyNum;
    int threeEnemyNum;
    int fourEnemyNum;
    int fiveEnemyNum;
    int sixEnemyNum;
    int sevenEnemyNum;
    int eightEnemyNum;


    public Text InteractTXTcontent;
    // Use this for initialization
    void Awake()
    {        
        // Marks the panel as present, re-enables all six HUD buttons through ReviveSetting,
        // records the start time and resets the level countdown to 60 before Start can read it.
        DataManager.Instance.IsHaveGamePabel = true;
        ReviveSetting();
        StartTimes = DateTime.Now;
        LevelManager.instance.timeIsOver = 60;
        GMGSDK.SendStartGameLog();
        SelecetGunPanel.instance.IsPlayGame = true;

    }

    #region disable
    /// <summary>
    /// OnDisable and OnDestroy both clear the flag, so it goes false whether the panel is only
    /// hidden or destroyed.
    /// </summary>
    void OnDisable()
    {
        DataManager.Instance.IsHaveGamePabel = false;
    }

    void OnDestroy()
    {
        DataManager.Instance.IsHaveGamePabel = false;
    }


    void Disable()
    {

    }

    #endregion

    /// <summary>
    /// Role 0 gets the first skill sprites and has the role-2 overlay and cooldown hidden; any
    /// other role gets the second sprites with both overlays shown.
    /// </summary>
    void InitSkillIcon()
    {
        if(DataManager.Instance.RoleIndex==0)
        {
            Skill1.sprite = Skill1Image[0];
            Skill2.sprite = Skill2Image[0];
            R2SkillBan.SetActive(false);
            R2SkillCD.SetActive(false);

        }
        else
        {
            Skill1.sprite = Skill1Image[1];
            Skill2.sprite = Skill2Image[1];
            R2SkillBan.SetActive(true);
            R2SkillCD.SetActive(true);
        }
    }

    void Start()
    {
        // The gun-switch button stays inert before tutorial step 16; at step 14 WaitForOpguide
        // turns it on two seconds in, along with its guide.
        if(DataManager.Instance.teacherStep<16)
        {
            ChangeGun.GetComponent<Button>().enabled = false;
        }
        // Looks the camera up by the scene object name "Camera", so that object must exist and
        // carry a Camera component.
        Main_Camera = GameObject.Find("Camera").GetComponent<Camera>();
        InitSkillIcon();

        if (!DataManager.Instance.IsEndlessPoint)
        {
            // Only chapter 32 outside endless mode gets the timed-reward banner; its countdown
            // starts three seconds later in WaitForTimeCutTime.
            if (DataManager.Instance.curSelectChapterI == 32)
            {
                awardTime.gameObject.SetActive(true);
                awardTime.text = "Please kill more enemies within a limited time to get more rewards!";
                StartCoroutine(WaitForTimeCutTime());

            }
            else
            {
                awardTime.gameObject.SetActive(false);

            }
        }
        // Buttons stay hidden through step 4. At step 3 the slide guide opens, and OnClickMoveX
        // shows the buttons on the first slide.
        if (DataManager.Instance.teacherStep<=4)
        {
            ShowBtns(false);
        }
        else
        {
            ShowBtns(true);
        }

        ShowRoleInit();

        if(DataManager.Instance.teacherStep==3)
        {
            DataManager.Instance.OpenGuide(teachStep1);
        }
        if (DataManager.Instance.teacherStep == 14)
        {
            StartCoroutine(WaitForOpguide());
        }

        // Speed restarts at zero and Update ramps it up, so the crosshair barely moves in the
        // first frames.
        crossStarMoveSpeed = 0;
        isAddcrossStarMoveSpeed = true;
        if (DataManager.Instance.teacherStep<=15)
            PauseBtn.SetActive(false);
        else
            PauseBtn.SetActive(true);
    }

    /// <summary>
    /// After three seconds it shows the seconds left, then counts once per second. Because the loop
    /// runs while the value is at least 0, a start of 60 shows 60 down to 0 and leaves the counter
    /// at -1.
    /// </summary>
    IEnumerator WaitForTimeCutTime()
    {
        yield return new WaitForSeconds(3f);

        while (LevelManager.instance.timeIsOver >= 0)
        {
            awardTime.text = LevelManager.instance.timeIsOver+"S";
            yield return new WaitForSeconds(1);
            LevelManager.instance.timeIsOver--;

        }
    }

    IEnumerator WaitForOpguide()
    {
        yield return new WaitForSeconds(2f);
        ChangeGun.GetComponent<Button>().enabled = true;

        DataManager.Instance.OpenGuide(teachStep4);

    }

    /// <summary>
    /// Pause is shown only after step 15 and only when showing. Each skill button needs both its
    /// unlock flag in the role config at the player's level and isshow.
    /// </summary>
    public void ShowBtns(bool isshow)
    {

        FightBtn.SetActive(isshow);
        ChangeGun.SetActive(isshow);

        if (DataManager.Instance.teacherStep>15&&isshow)
            PauseBtn.SetActive(true);
        else
            PauseBtn.SetActive(false);


        ChangeBullit.SetActive(isshow);

        if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level].Skill0UnLock == 1&&isshow)
            gatlinSkill.SetActive(true);
        else
            gatlinSkill.SetActive(false);

        if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level].Skill1UnLock == 1 && isshow)
            cureSkill.SetActive(true);
        else
            cureSkill.SetActive(false);

        // Life icons are switched on whatever isshow is; the bloods parent below decides whether
        // they are visible.
        for (int i = 0; i < bloodCount; i++)
        {
            bloodList[i].SetActive(true);
        }

        bloods.SetActive(isshow);

    }

    /// <summary>
    /// Resets attack state, sets the static instance, centres the crosshair at (480, 270) of the
    /// 960 by 540 space and hooks the slide trigger to OnClickMoveX and OnClickMoveY. It then reads
    /// HP regen, life count and skill unlocks from the role config at the player's saved level. The
    /// active gun comes from the first selected slot.
    /// </summary>
    public void ShowRoleInit()
    {
        timeCD = 0;
        instance = this;
        isAttack = false;
        crossStar.anchoredPosition = new Vector2(480, 270);
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        if (Input.touchCount == 1)
            Debug.Log("aaa");
        isCanSwitchGun = true;

        RecoverHpNum = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level].HpAdd;

        Role2_Skill2_CD = RecoverHpNum;

        // The life count from the config sets how many icons are lit; it has to stay within
        // bloodList's size.
        bloodCount = ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level].life;

        gunI = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];

        if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level].Skill0UnLock == 0)
        {
            gatlinSkill.SetActive(false);
        }
        else
        {
            gatlinSkill.SetActive(true);

        }

        if (ConfigData.Instance().roleConfigData[DataManager.Instance.RoleIndex][DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].level].Skill1UnLock == 0)
        {
            cureSkill.SetActive(false);
        }
        else
        {
            cureSkill.SetActive(true);

        }


        for (int i = 0; i < bloodCount; i++)
        {
            bloodList[i].SetActive(true);
        }

    }


    void Update()
    {
        if (isAddcrossStarMoveSpeed)
        {
            // Ramps crosshair speed toward the preference-based target and stops ramping once it
            // is reached.
            if (crossStarMoveSpeed >= (PlayerPrefs.GetFloat("crossStarMoveSpeed", 0.3f) * 2f + 0.5f))
            {
                isAddcrossStarMoveSpeed = false;
            }
            else
            {
                crossStarMoveSpeed += 0.05f;
            }
        }

        // Shows the integer part before subtracting, so 6.99 reads 6; the display stops once the
        // value goes below zero.
        if (isHeadShotOver)
        {
            rightEyeTime.text = ((int)headRewardTime).ToString();
            headRewardTime -= Time.deltaTime;
            if (headRewardTime < 0f)
            {
                isHeadShotOver = false;
            }
        }



        // Only the queue head is shown, and isDisplayDialog blocks the next one until waitDidapper
        // clears it.
        if (DialogContentList.Count > 0&&!isDisplayDialog)
        {
            ShowInteractDialog(DialogContentList[0].content, DialogContentList[0].contentTime,DialogContentList[0].diapos);
        }


        // Head-lock skill phases in order: IsclickSkill zooms the camera and drains colour; then,
        // while IsStop is set, a head marker is placed every few frames; once every enemy is
        // marked, temptime runs out and the camera eases back.
        if (IsclickSkill)
        {
            SetMainCameraMove();
        }
        if (IsStop&&!IsCreatHeadlockOver)
        {
            SetHeadShootImage();
        }
        if (IsCreatHeadlockOver)
        {
            if (temptime > 0)
            {
                temptime -= 0.01f;
            }
            else
            {
                ReSetMainCamerPos();
            }
        }


        // Role 1 regenerates only while below max HP and above level 5. The countdown shows on
        // screen and, at zero, adds 1 HP, redraws the icons and restarts from RecoverHpNum; with
        // HpAdd 10 that is one HP every 10 seconds.
        if (DataManager.Instance.RoleIndex == 1)
        {
            if (Player.instance.curHp < Player.instance.HP&&DataManager.Instance._savePlayers[1].level > 5)
            {
                Role2Skill2BAN.SetActive(false);
                Role2SkiCDing.gameObject.SetActive(true);
                Role2_Skill2_CD -= Time.deltaTime;
                Debug.Log("CD is " + (int)Role2_Skill2_CD);
                Role2SkiCDing.text = ((int)Role2_Skill2_CD).ToString();
                if (Role2_Skill2_CD <= 0)
                {
                    Player.instance.AddHp(1);
                    CureBlood(1);
                    Role2_Skill2_CD = RecoverHpNum;
                }
            }
            else
            {
                Role2SkiCDing.gameObject.SetActive(false);
                Role2Skill2BAN.SetActive(true);
            }
        }

        // Holding Space fires at the crosshair's screen point every frame, skipping the attack
        // button path.
        if (Input.GetKey(KeyCode.Space))//test
        {
            CameraManager.instance.SetFireBullet(curMousePos);
        }
        // Holding Q sends a headshot attack with the fixed damage value to every enemy in
        // LevelEnemys each frame.
        if (Input.GetKey(KeyCode.Q) && LevelManager.instance.LevelEnemys.Count > 0)//test
        {
            for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
            {
                AttackParam hitAP = new AttackParam();
                hitAP.damage = 2147483648;
                hitAP.isHeadShoot = true;
                hitAP.hitPoint = Vector3.zero;
                LevelManager.instance.LevelEnemys[i].ReceiveAttack(hitAP);
            }
        }

        // CheckAttack runs every frame, so holding the attack button keeps firing without further
        // input.
        CheckAttack();
        // When the window expires the streak ends: isRestartShot lets the next headshot open a
        // fresh window, and the streak icon hides and returns to x 0. This is skipped during the
        // sixth-kill reward so its icon stays up.
        if (isstartShot && !isSixKIll)
        {

            continueShottime -= Time.deltaTime;
            if (continueShottime < 0)
            {
                isstartShot = false;
                isRestartShot = true;
                BaotouKillIma.SetActive(false);
                BaotouKillIma.transform.localPosition = new Vector3(0, BaotouKillIma.transform.localPosition.y, BaotouKillIma.transform.localPosition.z);
            }
        }

        // Ends the streak reward. The fire effect shrinks, the eye timers hide, and the gun that got
        // the damage bonus when the sixth streak began gets its damage from before it back.
        if (StartDaojishi && headRewardTime <= 0)
        {
            StartDaojishi = false;
            FireEffect.transform.DOScaleX(438.63f, 0.5f);
            FireEffect.transform.DOScaleY(251.05f, 0.5f);
            FireEffect.transform.DOScaleZ(161.19f, 0.5f).OnComplete(() =>
            {
                FireEffect.SetActive(false);
            });
            // A negative window makes the next headshot restart the count at 1 instead of
            // extending the finished streak.
            continueShottime = -1;
            isRestartShot = true;
            GhostLefteye.SetActive(false);
            Ghostrighteye.SetActive(false);
            rightEyeTime.gameObject.SetActive(false);
            BaotouKillIma.SetActive(false);
            BaotouKillIma.transform.localPosition = new Vector3(0, BaotouKillIma.transform.localPosition.y, BaotouKillIma.transform.localPosition.z);
            headRewardGun.damage = headRewardDamage;
        }
    }


    /// <summary>
    /// Only a true flag spawns the hurt overlay from the UI pool at roleHurtStartVet.
    /// </summary>
    public void ShowRoleHurt(bool ishurt)
    {
        if (ishurt)
        {
            CreatThing(roleHurt, roleHurtStartVet, new Vector3(1, 1, 1), false);
        }
    }

    /// <summary>
    /// Chooses the streak icon tier. A count of 1 uses the first icon, clears the text and re-arms
    /// the reward. A count of 2 slides the icon to x -60 and pops "X2". Counts 3 to 5 use the
    /// second icon. Six or more use the third icon and trigger the reward only if it is armed, so
    /// seven, eight or more hits in the same streak do not stack bonuses.
    /// </summary>
    void SetContinueHeakillImage(int numb)
    {
        isSixKIll = false;
        if (numb == 1)
        {
            BaotouKillIma.transform.GetComponent<Image>().sprite = baotouImageChange[0];
            heakillNumber.gameObject.SetActive(true);
            isRestartheadShot = true;
            heakillNumber.text = string.Empty;
        }
        else if(numb==2)
        {
            heakillNumber.text = "X"+numb.ToString();
            BaotouKillIma.transform.GetComponent<Image>().sprite = baotouImageChange[0];
            BaotouKillIma.transform.DOLocalMoveX(-60, 0.1f).OnComplete(() =>
            {
                heakillNumber.transform.localScale = new Vector3(4.5f, 4.5f, 1);
                heakillNumber.transform.DOScale(2, 0.1f);
            });
        }
            else if (numb > 2 && numb < 6)
        {
            BaotouKillIma.transform.GetComponent<Image>().sprite = baotouImageChange[1];
            heakillNumber.text = "X" + numb.ToString();
            heakillNumber.transform.localScale = new Vector3(4.5f, 4.5f, 1);
            heakillNumber.transform.DOScale(2, 0.1f);


        }
        else
        {

            BaotouKillIma.transform.GetComponent<Image>().sprite = baotouImageChange[2];
            isSixKIll = true;
            // isRestartheadShot is re-armed only when a new streak reaches count 1, so the bonus
            // applies once per streak.
            if (isRestartheadShot)
            {
                FireEffect.SetActive(true);
                FireEffect.transform.DOScaleX(239.616f, 0.5f);
                FireEffect.transform.DOScaleY(137.147f, 0.5f);
                FireEffect.transform.DOScaleZ(88.05f, 0.5f);
                headRewardTime = 6.99999f;
                int gundId = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0];
                int gunLevel = DataManager.Instance.haveGuns[gundId].gunLevel;
                // The damage bonus is written into the shared gun config for the selected gun at
                // its level. The end-of-reward branch in Update puts the saved damage back.
                headRewardGun = ConfigData.Instance().gunConfigData[gundId][gunLevel];
                headRewardDamage = headRewardGun.damage;
                // Multiplies by headDamage and truncates to int; for example, damage 40 with
                // headDamage 1.5 becomes 60 until Update restores the saved 40.
                ConfigData.Instance().gunConfigData[gundId][gunLevel].damage = (int)(ConfigData.Instance().gunConfigData[gundId][gunLevel].damage * ConfigData.Instance().gunConfigData[gundId][gunLevel].headDamage);
                heakillNumber.text = "X" + numb.ToString();
                // Stopping isstartShot freezes the streak window, so the reward cannot be cut
                // short by a timeout; isHeadShotOver starts the eye timer in Update.
                isstartShot = false;
                isHeadShotOver = true;
                isRestartheadShot = false;
                // The eyes, timer and StartDaojishi only take effect after the 0.1-second slide
                // back to x 0 finishes.
                BaotouKillIma.transform.DOLocalMoveX(0, 0.1f).OnComplete(() =>
                {
                    heakillNumber.gameObject.SetActive(false);
                    GhostLefteye.SetActive(true);
                    Ghostrighteye.SetActive(true);
                    rightEyeTime.gameObject.SetActive(true);
                    StartDaojishi = true;
                    StartCoroutine(headkillReard());
                });
            }
        }
    }

    IEnumerator headkillReard()
    {

    yield return new WaitForSeconds(3);


    }

    void FixedUpdate()
    {
        

    }

    /// <summary>
    /// A headshot counts toward the streak only when both flags are true. Inside an open window the
    /// count rises and the window resets to 2; otherwise the count restarts at 1. For example,
    /// headshots at 0 and 1.5 seconds give a count of 2, and with no third headshot by 3.5 seconds
    /// Update ends the streak.
    /// </summary>
    public void ShowScoreAndHead(bool isShootHead, bool oneShowHeadKill)
    {

  
        #region 两个显示
        if (isShootHead && oneShowHeadKill)
        {
            isstartShot = true;
            if (continueShottime > 0)
            {
                continueHeadShotNum++;
                continueShottime = 2;
            }
            else
            {
                continueHeadShotNum = 1;
            }

            // The first headshot after a streak ended opens the window and shows the streak icon.
            if (isRestartShot)
            {
                continueShottime = 2;
                isRestartShot = false;
                BaotouKillIma.SetActive(true);
            }
            Debug.Log("ContinueShotNum" + continueHeadShotNum);
            // Persistent counters in PlayerPrefs rise by one per headshot; a missing key reads as
            // 0.
            PlayerPrefs.SetInt("Achievement2", PlayerPrefs.GetInt("Achievement2") + 1);
            PlayerPrefs.SetInt("Task10", PlayerPrefs.GetInt("Task10") + 1);

            headkillnumber++;
            oneShowHeadKill = false;
            DataManager.Instance.HeadKillNum = headkillnumber;

            SetContinueHeakillImage(continueHeadShotNum);
            // Headshots pop a 300 score and other kills a 100 score; each headshot also adds a
            // second to the reward timer.
            CreatNomoreKill(300);
            headRewardTime = headRewardTime + 1;


        }
        else
        {
            nomorenumber++;
            DataManager.Instance.nomoreKillNum = nomorenumber;
            CreatNomoreKill(100);
        }


        #endregion


        // Kills are tallied per wave for the level award; waves outside 1 to 8 are not counted.
        switch (LevelManager.instance.waveNum)
        {

            case 1:
                oneEnemyNum++;
                Debug.Log(oneEnemyNum + "-----oneEnemyNum");
                break;
            case 2:
                twoEnemyNum++;
                Debug.Log(twoEnemyNum + "-----twoEnemyNum");
                break;
            case 3:
                threeEnemyNum++;
                Debug.Log(threeEnemyNum + "-----threeEnemyNum");
                break;
            case 4:
                fourEnemyNum++;
                Debug.Log(fourEnemyNum + "-----fourEnemyNum");
                break;
            case 5:
                fiveEnemyNum++;
                Debug.Log(fiveEnemyNum + "-----fiveEnemyNum");
                break;
            case 6:
                sixEnemyNum++;
                Debug.Log(sixEnemyNum + "-----sixEnemyNum");
                break;
            case 7:
                sevenEnemyNum++;
                Debug.Log(sevenEnemyNum + "-----sevenEnemyNum");
                break;
            case 8:
                eightEnemyNum++;
                Debug.Log(eightEnemyNum + "-----eightEnemyNum");
                break;

        }


    }


    /// <summary>
    /// Damage only redraws the life icons here; HP itself is read from Player.
    /// </summary>
    public void ChackPlayerIsHurt(float hurt)
    {

        DestroyBlood(hurt);


    }

    //准心移动
    public Vector2 SetCrossStarPos(Vector2 mousePos)
    {
        // Adds the slide delta scaled by the current speed, then clamps to the margins. Right and
        // top limits are measured from the far edge, left and bottom from zero.
        tempV2 = crossStar.anchoredPosition + mousePos * crossStarMoveSpeed;
        if (tempV2.x >= 960f * (1f - offsetRight))
        {
            tempV2.x = 960f * (1f - offsetRight);
        }
        if (tempV2.x <= offsetLeft * 960f)
        {
            tempV2.x = offsetLeft * 960f;
        }
        if (tempV2.y >= 540f * (1f - offsetUp))
        {
            tempV2.y = 540f * (1f - offsetUp);
        }
        if (tempV2.y <= offsetDown * 540f)
        {
            tempV2.y = offsetDown * 540f;
        }
        crossStar.anchoredPosition = tempV2;

        // Maps the 960 by 540 reference position to screen pixels; for example, (480, 270) on a
        // 1920 by 1080 screen gives (960, 540). The result is kept in curMousePos for firing.
        curMousePos = new Vector3((crossStar.anchoredPosition.x / 960f) * Screen.width, (crossStar.anchoredPosition.y / 540) * Screen.height);

        return curMousePos;
    }

    //发射逻辑
    public void SetAttack()
    {
        // Entering attack lets CheckAttack call back here every frame after a 0.02-second gap
        // measured from time.
        isEnterAttack = true;
        // With gun 8 selected, time is not refreshed, so the gap check stays passed and this fires
        // every frame while held.
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0] != 8)
            time = Time.unscaledTime;

        CameraManager.instance.SetFireBullet(curMousePos);
        DataManager.Instance.ClossGuide();
    }



    /// <summary>
    /// Index 1 shows only the third aim image at once. Index 2 waits the gun's aimTime, then lights
    /// images 2, 1 and 0 in turn every aimPointTime seconds. Index 3 lights 1 then 2. Any other
    /// index does nothing.
    /// </summary>
    public void ShowAimPoint(int index)
    {
        switch (index)
        {
            case 1:
                StartCoroutine(ShowAimPoint1());
                break;
            case 2:
                StartCoroutine(ShowAimPoint2());
                break;
            case 3:
                StartCoroutine(ShowAimPoint3());
                break;
        }
    }
    IEnumerator ShowAimPoint1()
    {
        yield return new WaitForSeconds(0);
        aimPoint[0].gameObject.SetActive(false);
        aimPoint[1].gameObject.SetActive(false);
        aimPoint[2].gameObject.SetActive(true);
    }
    IEnumerator ShowAimPoint2()
    {
        yield return new WaitForSeconds(DataManager.Instance.haveGuns[instance.gunI].aimTime);
        for (int i = 2; i >= 0; i--)
        {
            aimPoint[i].gameObject.SetActive(true);
            for (int j = 0; j < aimPoint.Length; j++)
            {
                if (i != j)
                    aimPoint[j].gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(aimPointTime);
        }
    }

    IEnumerator ShowAimPoint3()
    {
        for (int i = 1; i < 3; i++)
        {
            aimPoint[i].gameObject.SetActive(true);
            for (int j = 0; j < 3; j++)
            {
                if (i != j)
                    aimPoint[j].gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(aimPointTime);
        }
    }

    //中部按钮技能
    public void GatlinSkill()
    {
        // Role 0 uses the timed gun skill only when the gun is Idle. isCanGatlinSkill is not set
        // back anywhere in this class, so the skill runs once per panel. It switches to gun 12,
        // hides the ammo button and starts the countdown and the end timer.
        if (DataManager.Instance.RoleIndex == 0)
        {
            if (isCanGatlinSkill && CameraManager.instance.playerGun.curGunStateType == GunState.Idle)
            {
                isCanGatlinSkill = false;
                ChangeBullit.SetActive(false);
                shadow.SetActive(true);
                SetGatlinSkillTime ();
                CameraManager.instance.playerGun.StartSwitch(12);
                StartCoroutine(OverGatlinSkill());

            }
        }
        else
        {
            // Any other role uses the head-lock skill, which needs at least one enemy and is
            // ignored while its zoom phase runs. It disables the six buttons, mutes the music
            // after saving its volume, records the enemy count, switches to gun 0, slows time to
            // 0.2, starts the zoom, hides the crosshair and starts the shot chain.
            if (IsclickSkill)
                return;
            if (LevelManager.instance.LevelEnemys.Count > 0)
            {
                ChangeBulletBtn.GetComponent<Button>().enabled = false;
                FightBtn.GetComponent<Button>().enabled = false;
                ChangeGun.GetComponent<Button>().enabled = false;
                PauseBtn.GetComponent<Button>().enabled = false;
                Skill1Btn.GetComponent<Button>().enabled = false;
                Skill2Btn.GetComponent<Button>().enabled = false;
                BGMInitialVolue = SoundManager.self.bgAS.volume;
                SoundManager.self.SetBgAudioVolume(0);
                liuEnemyCount = LevelManager.instance.LevelEnemys.Count;
                headlockNum = 0;
                isUseSkill = true;
                CameraManager.instance.playerGun.StartSwitch(0);
                Time.timeScale = 0.2f;
                IsclickSkill = true;
                IsStop = false;
                IsCreatHeadlockOver = false;
                GameManager.instance.UICamera = GameObject.Find("UICamera").GetComponent<Camera>();

                TimeScale.SetPause(true);
                crossStar.gameObject.SetActive(false);
                SoundManager.self.SetPlayUIBtnSound(SoundManager.self.Callthesniper);
                StartCoroutine(waitCallsupport());
            }
        }
    }

    /// <summary>
    /// Does nothing while a loading panel clone exists. Otherwise it eases the field of view down
    /// to 60 by camSpeed3 per frame, then unpauses and restores full saturation.
    /// </summary>
    void ReSetMainCamerPos()
    {
        if (GameObject.Find("PanelLoading(Clone)"))
            return;
        if (CameraManager.instance.cameraTf.GetComponent<Camera>().fieldOfView > 60)
        {
            CameraManager.instance.cameraTf.GetComponent<Camera>().fieldOfView -= camSpeed3;
        }
        else
        {
            TimeScale.SetPause(false);
            CameraManager.instance.cameraTf.GetComponent<ColorCorrectionCurves>().saturation = 1f;

        }
    }

    /// <summary>
    /// Colour drains by 0.01 per frame. The view narrows by 1.3 per frame until it goes below 48,
    /// then widens by 1; from 60 that is about 10 steps in and 14 out. Once it passes 60, time
    /// scale returns to 1, IsStop starts the marker phase and the game pauses.
    /// </summary>
    void SetMainCameraMove()
    {
        if (CameraManager.instance.cameraTf.GetComponent<ColorCorrectionCurves>().saturation > 0f)
        {
            CameraManager.instance.cameraTf.GetComponent<ColorCorrectionCurves>().saturation -= 0.01f;
        }
        if (IsStop) return;
        if (CameraManager.instance.cameraTf.GetComponent<Camera>().fieldOfView < 48)
        {
            DeletaFieldview = true;
        }
        if (CameraManager.instance.cameraTf.GetComponent<Camera>().fieldOfView > 60)
        {
            Time.timeScale = 1;
            IsclickSkill = false;
            IsStop = true;
            TimeScale.SetPause(true);
        }
        if (!DeletaFieldview)
        {
            CameraManager.instance.cameraTf.GetComponent<Camera>().fieldOfView -= camSpeed1;
        }
        else
        {
            CameraManager.instance.cameraTf.GetComponent<Camera>().fieldOfView += camSpeed2;
        }
    }

    /// <summary>
    /// Every countdown of about 11 frames, it places a marker prefab over the next enemy's head:
    /// local position from the head's viewport point and the head transform passed to the marker.
    /// Each marker is appended to EnemyScrenPos in enemy order; the phase ends once every listed
    /// enemy has one.
    /// </summary>
    void SetHeadShootImage()
    {
        if (CreatheadLockTime > 0)
        {
            CreatheadLockTime -= 0.01f;
        }
        else
        {
            CreatheadLockTime = 0.1f;
            Transform Headtf = LevelManager.instance.LevelEnemys[headlockNum].GetComponent<getZombieHead>().zombiesHead.transform;
            GameObject obj = GameObject.Instantiate(BaotouPrefab);
            obj.transform.SetParent(BaotouFla.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = CameraManager.instance.cameraTf.GetComponent<Camera>().WorldToViewportPoint(Headtf.position);
            obj.GetComponent<baotou_Flag>().SetPostion(Headtf);
            headlockNum++;
            if (headlockNum >= LevelManager.instance.LevelEnemys.Count)
            {
                IsCreatHeadlockOver = true;
            }
            DataManager.Instance.EnemyScrenPos.Add(obj);
        }
    }

    IEnumerator waitCallsupport()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(waitHeadSh(0));

    }

    /// <summary>
    /// Shot i of the chain: the first fires at once, later ones 0.1 seconds apart. It expects a
    /// marker at EnemyScrenPos[0], fires at that marker's position shifted by half the screen, then
    /// destroys and removes the marker.
    /// </summary>
    IEnumerator waitHeadSh(int i)
    {
        float t = 0.1f;
        if (i == 0)
            t = 0;

        yield return new WaitForSeconds(t);
        isEnterAttack = true;
        time = Time.unscaledTime;
        Vector3 firePos = DataManager.Instance.EnemyScrenPos[0].transform.localPosition;
        CameraManager.instance.SetFireBullet(new Vector2(firePos.x + Screen.width / 2f, firePos.y + Screen.height / 2f));
        OnClickButtonUp();
        FirstGunPrefab.GetComponent<GunProperty>().fireInterValTm = 0.1f;
        Vector2 crossPoint = new Vector2(firePos.x + Screen.width / 2f, firePos.y + Screen.height / 2f);
        // Above chapter 25 the stored cross point is clamped to 0 to 960 on both axes.
        if (DataManager.Instance.curSelectChapterI > 25)
        {
            if (crossPoint.x > 960f)
                crossPoint.x = 960f;
            if (crossPoint.y > 960f)
                crossPoint.y = 960f;
            if (crossPoint.x < 0f)
                crossPoint.x = 0f;
            if (crossPoint.y < 0f)
                crossPoint.y = 0f;
        }
        CameraManager.instance.curCrossPoint = crossPoint;
        Destroy(DataManager.Instance.EnemyScrenPos[0]);
        DataManager.Instance.EnemyScrenPos.RemoveAt(0);
        AttackParam ap = new AttackParam();
        ap.damage = 2147483648;
        ap.isHeadShoot = true;
        ap.hitPoint = Vector3.zero;
        int temp = liuEnemyCount - LevelManager.instance.LevelEnemys.Count;
        // A Boss0 takes 30% of its max HP plus its current shield instead of the fixed value; for
        // example, HP 1000 with shield 50 takes 350.
        if (LevelManager.instance.LevelEnemys[0].monsterType == EnemyType.Boss0)
        {
            ap.damage = LevelManager.instance.LevelEnemys[0].HP * 0.3f + LevelManager.instance.LevelEnemys[0].curShieldNum;
        }
        Debug.Log("tenp==" + temp);
        Debug.Log("enemycount==" + liuEnemyCount);
        Debug.Log("curcount==" + LevelManager.instance.LevelEnemys.Count);
        LevelManager.instance.LevelEnemys[0].ReceiveAttack(ap);
        // A killed enemy is removed, so index 0 becomes the next target; a surviving boss stays at
        // index 0 and takes the next shot too.
        if (LevelManager.instance.LevelEnemys[0].curHp <= 0)
        {
            LevelManager.instance.LevelEnemys.RemoveAt(0);
        }
        i++;
        // The chain recurses until liuEnemyCount shots are fired. The last step restores buttons,
        // music, fire interval and the selected gun, hides Skill1Btn and shows the crosshair
        // again. It then clears any markers left under BaotouFla.
        if (i < liuEnemyCount)
        {
            StartCoroutine(waitHeadSh(i));
        }
        else
        {
            FightBtn.GetComponent<Button>().enabled = true;
            ChangeBulletBtn.GetComponent<Button>().enabled = true;
            FightBtn.GetComponent<Button>().enabled = true;
            ChangeGun.GetComponent<Button>().enabled = true;
            PauseBtn.GetComponent<Button>().enabled = true;
            Skill1Btn.GetComponent<Button>().enabled = true;
            Skill2Btn.GetComponent<Button>().enabled = true;
            SoundManager.self.SetBgAudioVolume(BGMInitialVolue);
            IsStop = false;
            IsCreatHeadlockOver = false;
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.HeartSound);
            DataManager.Instance.EnemyScrenPos.Clear();
            isUseSkill = true;
            FirstGunPrefab.GetComponent<GunProperty>().fireInterValTm = 0.3f;

            CameraManager.instance.playerGun.StartSwitch(DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]);
            Skill1Btn.SetActive(false);
            crossStar.gameObject.SetActive(true);
            temptime = 0.2f;
            if (BaotouFla.transform.GetChildCount() > 0)//防止出错加上的检查
            {
                FightBtn.GetComponent<Button>().enabled = true;
                ChangeBulletBtn.GetComponent<Button>().enabled = true;
                FightBtn.GetComponent<Button>().enabled = true;
                ChangeGun.GetComponent<Button>().enabled = true;
                PauseBtn.GetComponent<Button>().enabled = true;
                Skill1Btn.GetComponent<Button>().enabled = true;
                Skill2Btn.GetComponent<Button>().enabled = true;

                foreach (Transform child in BaotouFla.transform)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// GatlinSkill starts this after SetGatlinSkillTime, and the countdown coroutine does not
    /// decrement before its first yield, so this wait gets the full duration. When it ends, the
    /// skill button hides and the gun returns to gunI.
    /// </summary>
    IEnumerator OverGatlinSkill()
    {
		yield return new WaitForSeconds(gatlinSkilltime );
		gatlinSkill.SetActive(false);
		isCanSwitchGun = true;
        ChangeBullit.SetActive(true);
        CameraManager.instance.playerGun.curGunStateType = GunState.Idle;
        CameraManager.instance.playerGun.StartSwitch(gunI);
	}


    public void SetGatlinSkillTime ()
    {
        StartCoroutine(WaitGatlinSkillTime());

    }

    /// <summary>
    /// Shows the remaining whole seconds once per second; for example, a start of 5 shows 5, 4, 3,
    /// 2, 1 and stops when the value reaches 0 without showing it.
    /// </summary>
    IEnumerator WaitGatlinSkillTime()
    {
        while (gatlinSkilltime>0)
        {
            ShowGatlinSkillTime(gatlinSkilltime, bulletSprite);
            yield return new WaitForSeconds(1);
            gatlinSkilltime--;
        }
    }


    public void ShowGatlinSkillTime(float num, Sprite[] sprites)
    {
        // The last second's digits are hidden before the new ones are spawned, as in SetBulletNum.
        for (int i = 0; i < gatlinSkillTran.childCount; i++)
        {
            gatlinSkillTran.GetChild(i).gameObject.SetActive(false);
        }
        // Each character becomes a sprite index by subtracting the code of '0'; for example, 12
        // spawns sprites[1] then sprites[2] from the UI pool under gatlinSkillTran.
        string temp = num.ToString();
        char[] arr = temp.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            int index = arr[i] - 48;
            GameObject TempNumber = GameManager.instance.UIPool.Spawn(skillTime, gatlinSkillTran.position, Quaternion.identity).gameObject;
            TempNumber.transform.SetParent(gatlinSkillTran);
            TempNumber.transform.localScale = new Vector3(1, 1, 1);
            TempNumber.GetComponent<Image> ().sprite = sprites [index];
        }
    }

    /// <summary>
    /// Only role 0 can heal, and only when below max HP and not shooting. HP is added before
    /// CureBlood redraws the icons, and the button then hides for the rest of the level.
    /// </summary>
    public void CureSkill()
    {
        if (DataManager.Instance.RoleIndex == 0)
        {
            if (Player.instance.curHp < Player.instance.HP&& CameraManager.instance.playerGun.curGunStateType != GunState.Shoot)
            {
                Player.instance.AddHp(RecoverHpNum);
                CureBlood( RecoverHpNum);
                cureSkill.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Ignored while the gun is showing, getting ready or shooting. If a second gun is selected,
    /// ammo left in the current gun is stored by its id, gunI takes the second slot, and the two
    /// slots swap for both player records whatever the role. For example, slots [3, 7] become [7,
    /// 3] with gunI 7.
    /// </summary>
    public void SwitchGun()
    {
        if(CameraManager.instance.playerGun.curGunStateType == GunState.ShowOver||
            CameraManager.instance.playerGun.curGunStateType== GunState.ShowPre||
            CameraManager.instance.playerGun.curGunStateType == GunState.ShootReady||
            CameraManager.instance.playerGun.curGunStateType == GunState.Shoot)
        {
            return;
        }
        IsclickSwitch = true;//切换枪以后也隐藏
        DataManager.Instance.ClossGuide();
        if (DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1] >= 0)
        {

            DataManager.Instance.playerSelectGunButtle[DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[0]] = CameraManager.instance.playerGun.curBulletNum;

            gunI = DataManager.Instance._savePlayers[DataManager.Instance.RoleIndex].selectGunIs[1];

            int temp = DataManager.Instance._savePlayers[0].selectGunIs[0];

            DataManager.Instance._savePlayers[0].selectGunIs[0] = DataManager.Instance._savePlayers[0].selectGunIs[1];
            DataManager.Instance._savePlayers[0].selectGunIs[1] = temp;

            Debug.Log("GUNID" + gunI);
            DataManager.Instance.isSwitchgunBullet = true;

            CameraManager.instance.playerGun.StartSwitch(gunI);
            int temp1 = DataManager.Instance._savePlayers[1].selectGunIs[0];

            DataManager.Instance._savePlayers[1].selectGunIs[0] = DataManager.Instance._savePlayers[1].selectGunIs[1];
            DataManager.Instance._savePlayers[1].selectGunIs[1] = temp1;


            Debug.Log("GUNID" + gunI);
            // IsclickSwitch stays set for 1.8 seconds after the switch starts.
            StartCoroutine(waitChange());
        }
	}

    public void setHandAnimation()
    {
        CameraManager.instance.playerHands.SetAnimation(handState);
    }
    IEnumerator waitChange()
    {
        yield return new WaitForSeconds(1.8f);
        IsclickSwitch = false;
    }

    /// <summary>
    /// Copies the current gun's cross-type sprites onto the aim images, sizes them natively and
    /// applies that type's scale.
    /// </summary>
    public void ShwoCrossType()
    {
        int index = (int)CameraManager.instance.playerGun.curGunProperty.crossType;
        for(int i=0; i< aimPoint.Length;i++)
        {
            aimPoint[i].sprite = gunCrossTypes[index].aimPointImg[i];
            aimPoint[i].GetComponent<Image>().SetNativeSize();
            aimPoint[i].transform.localScale = Vector3.one * gunCrossTypes[index].scale;
        }
    }

    /// <summary>
    /// Serializable so each cross type's sprites and scale can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class GunCrossType
    {
        public CrossType type;
        public Sprite[] aimPointImg;
        public float scale;
    }
    //装弹s
    public void RefreshBullet()
    {
        DataManager.Instance.ClossGuide();
        CameraManager.instance.playerGun.RefreshBullet();
    }
    //摇杆
    public void OnClickMoveX(float coefficient)
    {
        if(DataManager.Instance.teacherStep==3)
        {
            DataManager.Instance.ClossGuide();
            // 滑动引导之后显示战斗按钮，引导开火
            ShowBtns(true);
            DataManager.Instance.OpenGuide(teachStep2);
        }

        // Only the horizontal slide amount goes to CameraManager; OnClickMoveY does the same with
        // the vertical one.
        Vector2 mouse = Vector2.zero;
        mouse.x = coefficient;
        CameraManager.instance.SetCrossStarPos(mouse);
    }
    public void OnClickMoveY(float coefficient)
    {
        Vector2 mouse = Vector2.zero;
        mouse.y = coefficient;
        CameraManager.instance.SetCrossStarPos(mouse);
    }

    /// <summary>
    /// Old digits are hidden first so the pool can reuse them, then ShowBulletNum spawns one digit
    /// per character; for example, 30 spawns sprites[3] and sprites[0].
    /// </summary>
    public void SetBulletNum(int num)
    {
        if (bulletNumTran.childCount > 0)
        {
            for (int i = 0; i < bulletNumTran.childCount; i ++)
            {
       
                    bulletNumTran.GetChild(i).gameObject.SetActive(false);
            }

           

        }
        ShowBulletNum(num, bulletSprite);

    }

    public void ShowBulletNum(int num, Sprite[] sprites)
    {
        string temp = num.ToString();
        char[] arr = temp.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            int index = arr[i] - 48;
            GameObject TempNumber = GameManager.instance.UIPool.Spawn(bullteNum, bulletNumTran.position, Quaternion.identity).gameObject;
            TempNumber.transform.SetParent(bulletNumTran);
            TempNumber.transform.localScale = new Vector3(1, 1, 1);
            TempNumber.GetComponent<Image>().sprite = sprites[index];
        }
    }
    //攻击按钮
    public void OnClickButtonUp()
    {
        // Clearing isEnterAttack stops CheckAttack's repeat fire.
        isEnterAttack = false;
        isAttack = false;
        isGuncombo = 0;
        // 开火引导之后引导装弹
        if (DataManager.Instance.teacherStep == 5)
            DataManager.Instance.OpenGuide(teachStep3);
    }

    /// <summary>
    /// Fires when attack is held and more than 0.02 unscaled seconds have passed since time was
    /// last set.
    /// </summary>
    void CheckAttack()
    {
        if (isEnterAttack &&Time.unscaledTime - time > 0.02f)
        {
            isAttack = true;
            SetAttack();
        }
    }

    //游戏暂停按钮
    public void SetGamePause()
    {
        // Pause is refused once the player is dead; otherwise the icons swap, the pause panel
        // opens and game time stops. SetGameNotPause reverses each step.
        if (Player.instance.isDead)
            return;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        gamePauseImg.SetActive(false);
        notGamePauseImg.SetActive(true);
        pausePanel.SetActive(true);
        TimeScale.SetPause(true);
    }
    public void SetGameNotPause()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        gamePauseImg.SetActive(true);
        notGamePauseImg.SetActive(false);
        pausePanel.SetActive(false);
        TimeScale.SetPause(false);
    }

    //=======================================================

    public GameObject CreatThing(GameObject obj, Vector3 vet,Vector3 scale,bool isShowScore,int num=0)
    {
        // Spawns from the UI pool, then overwrites the spawn position with a local one and sets
        // the scale. Score digits are added only for the headKill or nomoreKill prefabs, at x 180
        // with spacing factor 2.5 or x 70 with factor 1.
        beCreatObj = GameManager.instance.UIPool.Spawn(obj, vet, Quaternion.identity).gameObject;
        beCreatObj.transform.localPosition = vet;
        beCreatObj.transform.localScale = scale;
        if (isShowScore)
        {
            if(obj== headKill)
            {
                ShowScoreNumber(num, beCreatObj.transform, headKillNums, 180, 2.5f);

            }
            else if(obj== nomoreKill)
            {
                ShowScoreNumber(num, beCreatObj.transform, scoreNums, 70, 1);

            }
        }
        return beCreatObj;
    }

    /// <summary>
    /// Hides the old digits and writes the new score; if the object is already active, it sets
    /// resetTime instead of activating it again.
    /// </summary>
    public void CreatHeadKill(int score)
    {
        for (int i = 0; i < headKillObj.transform.childCount; i++)
        {
            headKillObj.transform.GetChild(i).gameObject.SetActive(false);
        }
        ShowScoreNumber(score, headKillObj.transform, headKillNums, 180, 2.5f);
        if (headKillObj.activeSelf)
        {
            resetTime = true;
        }
        else
        {
            headKillObj.SetActive(true);
        }
        
    }

    /// <summary>
    /// Same tiers as the streak icon: below 3 the first image, 3 to 5 the second, 6 and up the
    /// third.
    /// </summary>
    public void CreatHeadKillImg(int continueNum)
    {
        if (continueNum < 3)
        {
            CreatThing(headKillImg[0], headKillImgStartVet, new Vector3(0.3f, 0.3f, 0.3f), false);
        }
        else if (continueNum < 6)
        {
            CreatThing(headKillImg[1], headKillImgStartVet, new Vector3(0.3f, 0.3f, 0.3f), false);
        }
        else if (continueNum >= 6)
        {
            CreatThing(headKillImg[2], headKillImgStartVet, new Vector3(0.3f, 0.3f, 0.3f), false);
        }
    }

    public void CreatNomoreKill(int score)
    {
        scoreList.Add(CreatThing(nomoreKill, nomoreKillStartVet, new Vector3(1, 1, 1),true, score));
    }

    #region 读取写的
    /// <summary>
    /// Life equals curHp truncated to int; for example, 3.7 HP lights icons 0 to 2 and hides 3 to
    /// 9.
    /// </summary>
    public void ShowRoleBlood()
    {
        bloodCount = (int)Player.instance.curHp;
       for (int i = bloodCount; i < 10; i++)
        {
            bloodList[i].SetActive(false);
        }
        for (int i =0; i < bloodCount; i++)
        {
            bloodList[i].SetActive(true);
        }

    }
    /// <summary>
    /// Flashes loss icons starting just above the remaining life. With more than 2 lives left it
    /// covers the damage amount, otherwise a single icon. For example, 5 lives and hurt 2 flash
    /// indices 5 and 6 for half a second.
    /// </summary>
    public void ShowRoleBoomBlood(float hurt)
    {
        float n;
        if (bloodCount > 2)
        {
            n = bloodCount + hurt;
        }
        else
        {
            n = bloodCount + 1;
        }
        for (int i = bloodCount ; i < n; i++)
        {
            boomBloodList[i].SetActive(true);
            StartCoroutine(WaitForDestroyBlood(boomBloodList[i]));
        }

    }

    /// <summary>
    /// ShowRoleBlood must run first so bloodCount reflects the new HP before the loss flash picks
    /// its start index.
    /// </summary>
    public void DestroyBlood(float hurt)
    {
        ShowRoleBlood();
        ShowRoleBoomBlood(hurt);
    }

    /// <summary>
    /// Redraws from the player's current HP, so callers add HP first, as CureSkill and the role 1
    /// regeneration do.
    /// </summary>
    public void CureBlood(int num)
    {
        ShowRoleBlood();
    }


    IEnumerator WaitForDestroyBlood(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);

    }
    #endregion

    //num 数字图片转化
    public void ShowScoreNumber(int num, Transform tran, Sprite[] sprites, float posX, float dou = 1)
    {
        // Each digit is spawned under tran at x posX plus 15 times its position times dou; for
        // example, 300 with posX 180 and dou 2.5 lands at 180, 217.5 and 255.
        string temp = num.ToString();
        char[] arr = temp.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            int index = arr[i] - 48;
            GameObject TempNumber = GameManager.instance.UIPool.Spawn(numberObj, new Vector3(0, 0, 0), Quaternion.identity, tran).gameObject;
            TempNumber.transform.localPosition = new Vector3(posX + 15 * i * dou, 0, 0);
            TempNumber.transform.localScale = new Vector3(1, 1, 1);
            TempNumber.GetComponent<Image>().sprite = sprites[index];
            TempNumber.GetComponent<Image>().SetNativeSize();
        }
    }


    /// <summary>
    /// 设置boss血量条
    /// </summary>
    public void SetBossBlood( float Hp, float curHp, float Ar, float curar)
    {
       
        // Bar widths scale with the remaining fraction, to at most 418 and 295 pixels; for
        // example, 250 of 1000 HP gives 104.5.
        bossBlood.GetComponent<RectTransform>().sizeDelta = new Vector2((curHp / Hp) * 418f, 12);
        bossArmor.GetComponent<RectTransform>().sizeDelta = new Vector2(curar / Ar * 295f, 12);
    }

    #region BossShow
    public void IsShowBoss(bool flag)
    {
        if (flag)
        {
            BossHeadImg.SetActive(true);
        }
        else
        {
            BossHeadImg.SetActive(false);

        }
    }

    public void ShowBossName(bool flag)
    {
        // The name slides to x -220 in 0.05 seconds, then after 1.5 seconds slides out to x -734.
        bossName.gameObject.SetActive(true);

        bossName.DOLocalMove(new Vector3(-220, -89, 0), 0.05F);
        bossName.DOLocalMove(new Vector3(-734, -89, 0), 0.05F).SetDelay(1.5f);
    }
    #endregion

    //================================
    //打死敌人时的金币特效
    public void ShowCoinInEnemy(Vector3 vet)
    {
        // Coins appear only outside endless mode and in chapters above 31; each one is turned and
        // floats up 50 units over two seconds.
        if (DataManager.Instance.IsEndlessPoint || DataManager.Instance.curSelectChapterI <= 31)
            return;
        GameObject efect = GameManager.instance.UIPool.Spawn(coinEfect, vet, Quaternion.identity).gameObject;
        efect.transform.localScale = new Vector3(1, 1, 1);
        efect.transform.Rotate(-90, 90, 90);
        efect.transform.DOLocalMove(new Vector3(efect.transform.localPosition.x, efect.transform.localPosition.y + 50, efect.transform.localPosition.z), 2);
    }


    public int SetAwardlevelAward()
    {
        // The base is 300 times one more than the level part, for parts 0 to 4, plus all wave
        // kills; for example, part 2 with 12 kills gives 912. Any other part returns 0.
        int levelAward = 0;
        if (DataManager.Instance.curLevelPart == 0)//第一区 300
        {
            levelAward = 300 + oneEnemyNum + twoEnemyNum + threeEnemyNum+ fourEnemyNum+ fiveEnemyNum+ sixEnemyNum + sevenEnemyNum + eightEnemyNum;
        }
        else if (DataManager.Instance.curLevelPart == 1)//600
        {
            levelAward = 600 + oneEnemyNum + twoEnemyNum + threeEnemyNum + fourEnemyNum + fiveEnemyNum + sixEnemyNum + sevenEnemyNum + eightEnemyNum;
        }
        else if (DataManager.Instance.curLevelPart == 2)//900
        {
            levelAward = 900 + oneEnemyNum + twoEnemyNum + threeEnemyNum + fourEnemyNum + fiveEnemyNum + sixEnemyNum + sevenEnemyNum + eightEnemyNum;
        }
        else if (DataManager.Instance.curLevelPart == 3)//1200
        {
            levelAward = 1200 + oneEnemyNum + twoEnemyNum + threeEnemyNum + fourEnemyNum + fiveEnemyNum + sixEnemyNum + sevenEnemyNum + eightEnemyNum;
        }
        else if (DataManager.Instance.curLevelPart == 4)//1500
        {
            levelAward = 1500 + oneEnemyNum + twoEnemyNum + threeEnemyNum + fourEnemyNum + fiveEnemyNum + sixEnemyNum + sevenEnemyNum + eightEnemyNum;
        }
        return levelAward;
    }

    //交互介绍UI
    public void ShowInteractDialog(string Dialogcontent,float disapperTime,DialogPos diap)
    {
        // The text sits at y 217 for up and -217 otherwise. waitDidapper later removes queue entry
        // 0, so the text shown has to be the queue head, as Update passes it.
        isDisplayDialog = true;
        if(diap==DialogPos.up)
        InteractTXTcontent.transform.localPosition = new Vector3(InteractTXTcontent.transform.localPosition.x, 217f, InteractTXTcontent.transform.localPosition.z);
        else
        InteractTXTcontent.transform.localPosition = new Vector3(InteractTXTcontent.transform.localPosition.x, -217, InteractTXTcontent.transform.localPosition.z);


        InteractTXTcontent.gameObject.SetActive(true);
        InteractTXTcontent.text = Dialogcontent;
        StartCoroutine(waitDidapper(disapperTime));
        Debug.LogError("展示");
    }
    IEnumerator waitDidapper(float wt)
    {
        yield return new WaitForSeconds(wt);
        Debug.LogError("结束");
        DialogContentList.RemoveAt(0);
        isDisplayDialog = false;

        InteractTXTcontent.gameObject.SetActive(false);
    }
    //语音播放
    public void ShowInteractVoice(AudioClip voi)
    {
        // Voice lines go through the UI button sound channel.
        SoundManager.self.SetPlayUIBtnSound(voi);

    }



    public void DeathSetting()
    {
        // DeathSetting and ReviveSetting switch the same six buttons off and on; Awake calls
        // ReviveSetting so a new panel starts with all of them enabled.
        FightBtn.GetComponent<Button>().enabled = false;
        ChangeGun.GetComponent<Button>().enabled = false;
        PauseBtn.GetComponent<Button>().enabled = false;
        ChangeBulletBtn.GetComponent<Button>().enabled = false;
        Skill1Btn.GetComponent<Button>().enabled = false;
        Skill2Btn.GetComponent<Button>().enabled = false;
    }

    public void ReviveSetting()
    {
        FightBtn.GetComponent<Button>().enabled = true;
        ChangeGun.GetComponent<Button>().enabled = true;
        PauseBtn.GetComponent<Button>().enabled = true;
        ChangeBulletBtn.GetComponent<Button>().enabled = true;
        Skill1Btn.GetComponent<Button>().enabled = true;
        Skill2Btn.GetComponent<Button>().enabled = true;
    }
}
