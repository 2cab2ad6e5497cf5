using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音管理器，管理游戏中播放声音路径、播放声源
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager self;
	/// <summary>
	/// 背景声音游器
	/// </summary>
	public AudioSource bgAS;

	/// <summary>
	/// 游戏中的音效声音播放器
	/// </summary>
	public AudioSource effectAS;

	/// <summary>
	/// 讲话声音播放器
	/// </summary>
	public AudioSource speakAS;

	/// <summary>
	/// UI按钮的声音播放器
	/// </summary>
	public AudioSource uiBtnAS;

	/// <summary>
	/// UI背景音效的列表
	/// </summary>
	[CNName("UI背景音效")]
	public AudioClip[] ef_UI;

	/// <summary>
	/// 普通敌人死亡的音效数据
	/// </summary>
	public AudioClip[] normalEnemyDead;

	/// <summary>
	/// 护士死亡的音效数组
	/// </summary>
	public AudioClip[] nurseEnemyDead;

	/// <summary>
	/// 屠夫死亡的音效数组
	/// </summary>
	public AudioClip[] butchEnemyDead;

	/// <summary>
	/// 头部击杀的声音
	/// </summary>
	public AudioClip[] headShootAudioClip;

	/// <summary>
	/// 受击的音效
	/// </summary>
	public AudioClip playerHurtAudioClip;

	/// <summary>
	/// 骷髅士兵出来的声音
	/// </summary>
	public AudioClip[] enemyBornAudioClip;

	/// <summary>
	/// UI按钮点击的的声音
	/// </summary>
	public AudioClip[] uiBtnAudioClip;

    public AudioClip bg_boss;

    /// <summary>
    /// 爆炸桶死亡的音效文件
    /// </summary>
    public AudioClip oilBoxDeadAudioClip;
	/// <summary>
	/// 呼叫狙击手
	/// </summary>
	public AudioClip Callthesniper;
    /// <summary>
    /// 狙击声音
    /// </summary>
    public AudioClip Snipersound;
    /// <summary>
    /// 心跳音
    /// </summary>
    public AudioClip HeartSound;
    /// <summary>
    /// 播放信息提示音效
    /// </summary>
    public AudioSource InteractSound;

    /// <summary>
    /// 存储音频的Dictionary
    /// </summary>
    Dictionary<string, float> EffectAudioDic = new Dictionary<string, float>();
	/// <summary>
	/// 音效声音大小,全局的声音
	/// </summary>
	public bool beAllSoundPlay;

	public float soundvoice;//声音大小，初始化值为0。5 代表为 一半大小

	public float musicvoice;//声乐大小 初始化值为0.5
							
	bool isBeforeBgPlaying;//之前音频的播放情况

	AudioClip acBefore;//记录背景音乐

	/// <summary>
	/// 播放器Awake
	/// </summary>
	void Awake()
	{
        self = this;

        // Volumes default to 0.5 when no value has been saved.
        soundvoice = PlayerPrefs.GetFloat("voiceCurSlider", 0.5f);
        musicvoice = PlayerPrefs.GetFloat("musicCurSlider", 0.5f);
        
		// Kept across scenes so music and the self reference survive scene loads.
		DontDestroyOnLoad (gameObject);//防止场景切换后物体被销毁

        SetAllSoundVoice();
        SetBGMsound();
	}

	/// <summary>
	/// Sets the all sound voice 设置所有的声源的大小
	/// </summary>
	public void  SetAllSoundVoice()
	{
		
        // Only the effect source follows soundvoice; speak, button and interact sources keep their
        // own volume.
        SetEffectAudioVolume(soundvoice);
	}

	/// <summary>
	/// Sets BG msound 设置背景声音
	/// </summary>
	public void SetBGMsound()
	{

        SetBgAudioVolume(musicvoice);
	}

	/// <summary>
	/// Sets the play U ibtn sound.设置按钮声音
	/// </summary>
	/// <param name="audioClip">Audio clip.</param>
	public void SetPlayUIBtnSound(AudioClip audioClip)
	{
        uiBtnAS.PlayOneShot(audioClip);
	}
    /// <summary>
    /// Sets all sound play.
    /// </summary>
    public void SetAllSoundPlay()
	{
		beAllSoundPlay = true;

        // Forces full volume and ignores the saved slider values until SetAllSoundVoice and
        // SetBGMsound run again.
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
	}

	/// <summary>
	/// Sets all sound stop.
	/// </summary>
	public void SetAllSoundStop()
	{
		beAllSoundPlay = false;

		SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
	}

	/// <summary>
	/// 播放音效
	/// </summary>
	/// <param name="audioClip">Audio clip.</param>
	public void SetEffectAC(AudioClip audioClip)
	{
        effectAS.PlayOneShot(audioClip);
	}

    /// <summary>
    /// 播放语音
    /// </summary>
    /// <param name="audioClip">Audio clip.</param>
    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        if (audioClip == null)
        {
            return;
        }

        // Stopping first cuts off any line already playing so only one voice plays at a time.
        speakAS.Stop();

        speakAS.clip = audioClip;

        speakAS.Play();
    }

    public void SetStopSpeakAC()
    {
        speakAS.Stop();
    }

	/// <summary>
	/// Sets the play background ac.设置播放背景的声音
	/// </summary>
	/// <param name="audioClip">Audio clip.</param>
	public void SetPlayBgAC(AudioClip audioClip)
	{
		bgAS.clip = audioClip;
        bgAS.Play();
	}

	/// <summary>
	/// Sets the play background ac.
	/// </summary>
	/// <param name="isPlay">If set to <c>true</c> is play.</param>
	public void SetPlayBgAC(bool isPlay)
	{
        if (isPlay)
        {
            bgAS.Play();
        }
        else
        {
            bgAS.Stop();
        }
    }

	/// <summary>
	/// Sets the background audio volume.设置背景声音的大小
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetBgAudioVolume(float volume)
	{
		bgAS.volume = volume;
	}

	/// <summary>
	/// Sets the effect audio volume.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetEffectAudioVolume(float volume)
	{
		effectAS.volume = volume;
	}

	/// <summary>
	/// Ises the can play effect.判断音效能否播放
	/// </summary>
	/// <returns><c>true</c>, if can play effect was ised, <c>false</c> otherwise.</returns>
	/// <param name="CurAudioClip">Current audio clip.</param>
	private bool isCanPlayEffect(AudioClip CurAudioClip)
	{
		// The first request for a clip name stores its length and returns true; later ones return
		// true only once that stored value reaches zero.
		if (EffectAudioDic.ContainsKey(CurAudioClip.name))
		{
			if (EffectAudioDic[CurAudioClip.name] <= 0)
			{
				return true;
			}

			return false;
		}

		EffectAudioDic.Add(CurAudioClip.name, CurAudioClip.length);
		return true;
	}

	/// <summary>
	/// Temporaries the background ac.播放临时的背景事件，当需要的时候开启、保存当前的背景声音，当照成玩耍之后，继续播放之前的声音，如果之前声音没有在播放就暂停播放。
	/// </summary>
	/// <param name="isStart">If set to <c>true</c> is start.</param>
	public void TemporaryBgAc(bool isStart)
	{
		if (isStart)
		{
			// Call with true before switching music and with false afterwards; a false call
			// without a prior true plays a null clip.
			isBeforeBgPlaying = bgAS.isPlaying;
			acBefore = bgAS.clip;
		}
		else
		{
			SetPlayBgAC(acBefore);
			// Restores the old clip, then stops it again if it was not playing before.
			SetPlayBgAC(isBeforeBgPlaying);
		}
	}

	/// <summary>
	/// Plaies the background audio clip.播放对应场景的背景声音
	/// </summary>
	public void PlayBgAudioClip()
	{
		// Endless and chapter modes read different tables, each indexed by the current selection.
		if (DataManager.Instance.IsEndlessPoint) {
			SetPlayBgAC(LevelManager.instance.endlessInfo [DataManager.Instance.CurSlectEndlessPoint].level_bgfight);
		} else {
			SetPlayBgAC(LevelManager.instance.levelInfors [DataManager.Instance.curSelectChapterI].level_bgfight);
		}
	}

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="audi"></param>
    public void PlayInteract(AudioClip audi) {
        InteractSound.clip = audi;
        InteractSound.Play();
    }
}
