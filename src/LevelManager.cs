/*
 * Loads story or endless levels into one shared scene and holds per-level state. Enemy adds and
 * removes itself through LevelEnemys and the counters, and Enemy.SpawnInit reads enemyAttackCd.
 * The loading coroutine blocks play until the new scene's PlayerManager appears, then resets state
 * and enters GameRun. Update then checks the win condition each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡管理：载入关卡场景，记录关卡中的敌人、波数和生成器状态；
/// 最后一个生成器结束且场上没有敌人时（奖励关卡只在60秒用完时）关卡胜利，打开WinPanel。
/// 放在"UI"场景的根物体上，跨场景保留。
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    //所有关卡共用的场景
    const string LEVEL_SCENE = "Level";

    public LevelInfor[] levelInfors;   //剧情关卡 按curSelectChapterI
    public LevelInfor[] endlessInfo;   //无尽关卡 按CurSlectEndlessPoint

    [NonSerialized]
    public List<Enemy> LevelEnemys = new List<Enemy>();   //场上活着的敌人
    [NonSerialized]
    public Enemy keyEnemy;
    [NonSerialized]
    public int waveNum, curCreatEnemyWaves, curAttackNormalEnemyNum;
    [NonSerialized]
    public int timeIsOver = 60;        //奖励关卡剩余秒数
    [NonSerialized]
    public bool isGameOver, isLastEnemyCreat, isLastEnemyCreatOver;
    [NonSerialized]
    public float enemyAttackCd;        //当前波的敌人攻击间隔

    void Awake()
    {
        instance = this;
        // The object is kept across scene loads, so the LoadLevel coroutine survives the switch to
        // the level scene.
        DontDestroyOnLoad(gameObject);
    }

    public void loadGameLevel(int chapter)
    {
        DataManager.Instance.IsEndlessPoint = false;
        DataManager.Instance.curSelectChapterI = chapter;
        StartCoroutine(LoadLevel());
    }

    public void EndlessloadGameLevel(int point)
    {
        DataManager.Instance.IsEndlessPoint = true;
        DataManager.Instance.CurSlectEndlessPoint = point;
        StartCoroutine(LoadLevel());
    }

    IEnumerator LoadLevel()
    {
        // 载入期间旧关卡停止：生成器不再生成，敌人不再行动
        isGameOver = true;
        GameManager.instance.gamestate = GameState.Loading;
        TimeScale.SetPause(false);
        // This is captured before loading, and the loop below waits until the new scene replaces
        // it, so reloading the same level also works.
        PlayerManager lastLevel = PlayerManager.Instance;

        // 关卡中不显示大厅的顶栏和底栏（回到大厅时SelectGunPanel再打开它们）
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Top);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene(LEVEL_SCENE, false, true));

        // 新场景的PlayerManager醒来时关卡开始（PanelLoading由它关闭）
        while (PlayerManager.Instance == lastLevel)
        {
            yield return null;
        }

        // Per-level state is reset only once the new scene is up. isGameOver stays true until
        // then, which keeps Update from declaring a win on the empty enemy list.
        LevelEnemys.Clear();
        keyEnemy = null;
        waveNum = curCreatEnemyWaves = curAttackNormalEnemyNum = 0;
        timeIsOver = 60;
        DataManager.Instance.HeadKillNum = DataManager.Instance.nomoreKillNum = 0;
        isGameOver = isLastEnemyCreat = isLastEnemyCreatOver = false;
        GameManager.instance.gamestate = GameState.GameRun;
        SoundManager.self.PlayBgAudioClip();
    }

    /// <summary>
    /// 设置当前波敌人的攻击间隔
    /// </summary>
    public void SetEnemyCreat(float enemyAttackCd)
    {
        // The value is read in Enemy.SpawnInit, so it affects only enemies spawned after this
        // call. A value of 0 or less makes them use 2 seconds.
        this.enemyAttackCd = enemyAttackCd;
    }

    void Update()
    {
        // 死亡的敌人留在列表里直到这里移除（GamePanel的锁头技能按列表逐个射击）
        LevelEnemys.RemoveAll(e => e.curHp <= 0);
        // The removal above runs every frame, even when this exit is taken during loading or
        // pause.
        if (isGameOver || GameManager.instance.gamestate != GameState.GameRun)
        {
            return;
        }

        // Story chapter 32 counts as the award level.
        bool isAwardLevel = !DataManager.Instance.IsEndlessPoint && DataManager.Instance.curSelectChapterI == 32;
        // A normal level is won when the last spawner is done and no enemy with HP above 0 is
        // left. The award level ignores enemies and is won only once timeIsOver drops below 0.
        if ((isLastEnemyCreatOver && LevelEnemys.Count == 0 && !isAwardLevel) || (isAwardLevel && timeIsOver < 0))
        {
            // Setting isGameOver first makes the win panel open only once.
            isGameOver = true;
            GameManager.instance.gamestate = GameState.Win;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.WinPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.WinPanel);
        }
    }
}
