using System;
using System.Diagnostics;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

using UnityEngine;


public class ssAudioManager
{
    private ssAudioManager()
    {
        this.gameObject = GameObject.Find("AudioManager");
        if (null != gameObject)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            this.gameObject = null;
        }
        if (null == this.gameObject)
        {
            this.gameObject = new GameObject("AudioManager");
            this.audioListener = this.gameObject.AddComponent<AudioListener>();
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        }

        instance = this;

        this.audioS = new SuperAudioSource[ssAudioManager.MaxAudioSourceCount];
        InitSuperAudioSource();

        this.mEnableBGM = PlayerPrefs.GetInt(ssAudioManager.kEnableBGMKey, 1) == 1 ? true : false;
        this.mEnableSfx = PlayerPrefs.GetInt(ssAudioManager.kEnableSFXKey, 1) == 1 ? true : false;
    }

    private AudioListener audioListener;
    private SuperAudioSource[] audioS;

    private const int MaxAudioSourceCount = 20;

	private static float sfxVolume = 1f;
	private static float bgmVolume = 1f;
	
	private static ssAudioManager instance = null;
	
	public static ssAudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ssAudioManager();
			}
			return instance;
		}
	}
	
	
	private const string prefix = "Sounds/";
	private const string VoiceCharacterConfigPath = "LocalConfig/Character";
	private const string RockEffectPath = "LocalConfig/Rock";
	private const string kEnableBGMKey = "EnableBGM";
	private const string kEnableSFXKey = "EnableSFX";
	
	
	private bool bBkSoundLoop = false;
	
    private GameObject gameObject;

    private Dictionary<SoundEffectType, List<AudioClip>> RandomSoundEffectList = new Dictionary<SoundEffectType, List<AudioClip>>();
    private Dictionary<VoiceType, AudioContainer> VoiceList = new Dictionary<VoiceType, AudioContainer>();
	private Dictionary<RockModeSoundEffect, List<AudioClip>> RockEffectList = new Dictionary<RockModeSoundEffect, List<AudioClip>>();

	private static BGStatus bgStatus = BGStatus.BGS_LOADING;
    public static BGStatus CurBGStatus = BGStatus.BGS_NONE;
    public static bool CurBGMultiTrack = false;

    public enum BGMTrack
    {
        EBT_Track1 = 0,
        EBT_Track2,
        EBT_Track3,
        EBT_TrackCount
    }
    private AudioSource[] BkSound = new AudioSource[(int)BGMTrack.EBT_TrackCount];

	private int[] BKSoundFading = new int[(int)BGMTrack.EBT_TrackCount];
    private bool[] BKSoundLogicMute = new bool[(int)BGMTrack.EBT_TrackCount];
	private static Dictionary<BGMTrack, BGMParam> bgmParamDict = new Dictionary<BGMTrack, BGMParam>();

    public class AudioContainer
    {
        private List<AudioClip> audioList = new List<AudioClip>();
        private int curIndex = 0;

        public AudioContainer()
        {
        }

        private void ClearClips()
        {
            this.audioList.Clear();
        }

        public void AddClip(AudioClip clip)
        {
            if (!this.audioList.Contains(clip))
            {
                this.audioList.Add(clip);
            }
        }

        public AudioSource Play()
        {
            int count = this.audioList.Count;
            if (count <= 0)
            {
                return null;
            }
            this.curIndex = (this.curIndex + 1) % count;
            return ssAudioManager.PlaySfx(this.audioList[this.curIndex]);
        }
    }

    private void InitSuperAudioSource()
    {
        for (int i = 0; i < ssAudioManager.MaxAudioSourceCount; i++)
        {
            if (this.audioS[i] == null && null != this.gameObject)
            {
                this.audioS[i] = new SuperAudioSource(this.gameObject.AddComponent<AudioSource>());
            }
        }
    }
    
    
    private const float BKSoundFadingSpeed = 1;
    
    public void Update()
    {
		if (ssGame.Instance.InGameMode)
		{
			UpdateInGameBGM();
		}
		
		for (int index = 0, indexMax = (int)BGMTrack.EBT_TrackCount; index < indexMax; index++)
		{
			AudioSource source = BkSound[index];
			if (source && source.isPlaying)
			{
				if (bBkSoundLoop)
				{
					float loopInsertTime = 0.2f;
					if (ssGFXQuality.Instance && ssGFXQuality.Instance.CurrentLevel >= ssGFXQuality.EQualityLevel.QL_Medium)
					{
						loopInsertTime = 0.5f;
					}
					
					//循环处理
					float leftTime = source.clip.length - source.time;
					if(ssAudioManager.Instance.BKSoundLogicMute[index] == false && leftTime < 0.5f && leftTime > 0.2f)
						source.volume = Mathf.Clamp01((leftTime-0.2f)/0.3f)*bgmVolume;

					//稍微插入一个时间
					if (leftTime < loopInsertTime)
					{
						source.Play();
					}
					
					//淡入
					if(ssAudioManager.Instance.BKSoundLogicMute[index] == false)
					{
						if (source.time < 0.3f)
						{
							source.volume = Mathf.Clamp01(source.time/0.3f)*bgmVolume;
						}
						else if (leftTime >= 0.5f)
						{
							source.volume = bgmVolume;
						}
					}
				}
				
				//自动淡入淡出
				int fadingFlag = BKSoundFading[index];
				if (fadingFlag != 0)
				{
					source.volume += fadingFlag * BKSoundFadingSpeed * Time.deltaTime;
					source.volume = Mathf.Min(source.volume, bgmVolume);
					source.volume = Mathf.Max(source.volume, 0.0f);
					
					if (source.volume >= bgmVolume)
					{
						BKSoundFading[index] = 0;
					}
					else if (source.volume <= 0.0f)
					{
						BKSoundFading[index] = 0;
					}
				}
			}
		}
    }

	private float CurPlayerSpeedRate
	{
		get
		{
			float rate = 0;
			if (ssGame.Instance && ssGame.Instance.InDriftGame)
			{
				if (GamePub.GetInstance() != null && GamePub.GetInstance().GetModuleState() == ModuleStateType.ModuleStateGame)
				{
					IVehicleMgr vehMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
					IActorMgr actorMgr = GamePub.GetInstance().GetModule<IActorMgr>();
					if (vehMgr != null && actorMgr.GetActorTeam(ActorTeamType.TeamTypeMine) != null)
					{
						rate = vehMgr.GetMyVehicle().ECU.ReadVehicleMPS() / vehMgr.GetMyVehicle().ECU.ReadVehicleTopMPS();
					}
				}
			}
			else if (ssPlayerVehicle.Instance)
			{
				rate = ssPlayerVehicle.Instance.Velocity.z / ssPlayerVehicle.Instance.MaxSpeed;
			}
			return rate;
		}
	}
	
	private void UpdateInGameBGM()
	{
		if (CurBGMultiTrack)
		{
			if (CurPlayerSpeedRate <= 0.7f)
			{
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track1, true);
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track2, false);
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track3, false);
			}
			else if (CurPlayerSpeedRate <= 1.035f)
			{
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track1, false);
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track2, true);
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track3, false);
			}
			else
			{
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track1, false);
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track2, false);
				ssAudioManager.FadeBGM(BGMTrack.EBT_Track3, true);
			}
		}
	}
	
	private bool mEnableSfx = true;
	public bool EnableSfx
	{ 
		get{return mEnableSfx;}
		set
		{ 
			mEnableSfx = value;
			if (!EnableSfx)
			{
				StopAllSoundSfx();
			}
			PlayerPrefs.SetInt(kEnableSFXKey, value?1:0);
			NGUITools.soundVolume = value?1:0;
		}
	}
	
	public bool IsBGM( AudioSource _audioSource )
	{
		if( _audioSource )
		{
			for (int index = 0, indexMax = (int)BGMTrack.EBT_TrackCount; index < indexMax; index++)
			{
				AudioSource source = BkSound[index];
				if (source && source == _audioSource)
					return true;
			}
		}
		return false;
	}

    public static bool CanBGStateMultiTrack(BGStatus state)
    {
        return state == BGStatus.BGS_GAME_INFINITE || state == BGStatus.BGS_GARAGE;
    }

    public static void PlayBGM(BGStatus state, bool bLoop = true)
    {
        if (state != BGStatus.BGS_NONE)
        {
            Mute = false;
            bgStatus = state;
        }

        bool valid_multi_track = CanPlayMultiTrackBGM() && CanBGStateMultiTrack(state);

        for (BGMTrack track = BGMTrack.EBT_Track1; track < BGMTrack.EBT_TrackCount; track++)
        {
            StopBGM(track);
            DestoryBGM(track);
        }

        CurBGStatus = state;
        CurBGMultiTrack = valid_multi_track;

		switch (bgStatus)
		{
			case BGStatus.BGS_LOADING:
    			PlayBGM("Sounds/BGM/loading", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GARAGE:
                if (valid_multi_track)
                {
                    PlayBGM("Sounds/BGM/BGM1", bLoop, ssAudioManager.BgmVolume, BGMTrack.EBT_Track1);
                    PlayBGM("Sounds/BGM/team_background", bLoop, 0, BGMTrack.EBT_Track2);
                }
                else
                {
                    PlayBGM("Sounds/BGM/BGM1", bLoop, -1, BGMTrack.EBT_Track1);
                }
				break;
			case BGStatus.BGS_GAME_END:
    			PlayBGM("Sounds/BGM/End", false, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_AWARD_LEVEL:
				PlayBGM("Sounds/BGM/BGM3", false, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_Tutor:
				PlayBGM("Sounds/BGM/BGM4", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_Failure:
				PlayBGM("Sounds/BGM_DriftWorld/BGFailureEnding", false, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_Victory:
				PlayBGM("Sounds/BGM_DriftWorld/BGVictoryEnding", false, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_INFINITE:
                if (valid_multi_track)
                {
                    PlayBGM("Sounds/BGM/BGM2_speed1", bLoop, ssAudioManager.BgmVolume, BGMTrack.EBT_Track1);
                    PlayBGM("Sounds/BGM/BGM2_speed2", bLoop, 0, BGMTrack.EBT_Track2);
                    PlayBGM("Sounds/BGM/BGM2_speed3", bLoop, 0, BGMTrack.EBT_Track3);
                }
                else
                {
                    PlayBGM("Sounds/BGM/BGM2", bLoop, -1, BGMTrack.EBT_Track1);
                }
    			break;
			case BGStatus.BGS_GAME_WarMode:
				PlayBGM("Sounds/BGM/war_BGM", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_BossBattle:
				PlayBGM("Sounds/BGM/war_BOSS", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_ItemRace:
				PlayBGM("Sounds/BGM/pvp_bgm", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_ItemRaceBegin:
				PlayBGM("Sounds/BGM/pvp_ready", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_ItemRaceEnd:
				PlayBGM("Sounds/BGM/PVP_finish", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_AWARD_LEVEL2:
				PlayBGM("Sounds/BGM/pvp_bgm2", false, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_DriftWorld_Begin:
				PlayBGM("Sounds/BGM_DriftWorld/OpeningBG", false, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_DriftWorld_GARAGE:
				PlayBGM("Sounds/BGM_DriftWorld/Background", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			case BGStatus.BGS_GAME_DriftWorld_Racing:
				PlayBGM("Sounds/BGM_DriftWorld/Drift_bgm", bLoop, -1, BGMTrack.EBT_Track1);
				break;
			default:
				if(ssGameWorld.Instance != null && ssGameWorld.Instance.IsInDFBossMode)
				{
					PlayBGM("Sounds/BGM/war_BGM", bLoop, -1, BGMTrack.EBT_Track1);
				}
				else
				{
					PlayBGM("Sounds/BGM/BGM2", bLoop, -1, BGMTrack.EBT_Track1);
				}
    			break;
		}
    }

	private bool mEnableBGM = true;
	public bool EnableBGM
	{
		get{return mEnableBGM;}
		set
		{
			mEnableBGM = value;
			if(BkSound != null && !mEnableBGM)
            {
                for (int index = 0, indexMax = (int)BGMTrack.EBT_TrackCount; index < indexMax; index++)
                {
                    NGUITools.Destroy(BkSound[index]);
                }
			}
			if (mEnableBGM)
			{
				PlayBGM(BGStatus.BGS_NONE);
			}
			PlayerPrefs.SetInt(kEnableBGMKey, value?1:0);
		}
	}
	public static void Pause(bool bPause)
	{
		AudioListener.pause = bPause;
	}
															
	public static bool Mute
	{
		set
		{
			if (ssGameWorld.Instance && ssPlayerVehicle.Instance)
			{
				ssPlayerVehicle.Instance.Mute = value;
			}
			
			//Boss Laser will keep receive damage while Mute.
			if(ssBossManager.Instance && ssBossManager.Instance.CurrentBoss != null)
			{ 
				ssBossManager.Instance.CurrentBoss.SetMute(value);
			}
			
			if (instance == null)
			{
				return ;
			}
		
			if (instance.audioS != null)
			{
				for (int i = 0; i < ssAudioManager.MaxAudioSourceCount; i++)
				{
					if (instance.audioS[i] != null)
					{
						instance.audioS[i].mute = value;
					}
				}
            }
			
			for (int index = 0, indexMax = (int)BGMTrack.EBT_TrackCount; index < indexMax; index++)
			{
				AudioSource source = instance.BkSound[index];
				if (source)
				{
					if (!instance.EnableBGM)
					{
						source.Stop();
					}
					source.mute = value;
				}
			}
			
			if (instance.audioListener != null && instance.audioListener.audio != null)
			{
				instance.audioListener.audio.mute = value;
			}
		}
	}

	public static float SfxVolume
	{
		set
		{
			sfxVolume = value;
		}
		get
		{
			return sfxVolume;
		}
	}
	
	public static float BgmVolume
	{
		set
		{
			bgmVolume = value;
			if (instance != null)
			{
				for (int index = 0, indexMax = (int)BGMTrack.EBT_TrackCount; index < indexMax; index++)
				{
					AudioSource source = instance.BkSound[index];
					if (source && Instance.BKSoundLogicMute[index] == false)
					{
						source.volume = value;
					}
				}
			}
		}
		get
		{
			return bgmVolume;
		}
	}
    private static bool AllTrackStandBy()
    {
        var enumerator = bgmParamDict.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (!enumerator.Current.Value.clip)
                return false;
        }
        return true;
    }

    class BGMParam
    {
        public AudioClip clip;
        public bool loop = true;
        public float volume = bgmVolume;
    }

    public delegate void LoadLocalAudioClipDelegate(AudioClip clip, BGMTrack track);

    public static void PlayBGM(string resName, bool bLoop = true, float volume = -1, BGMTrack track = BGMTrack.EBT_Track1)
	{
		if (!Instance.EnableBGM)
			return ;
		
        if (track < BGMTrack.EBT_TrackCount && !bgmParamDict.ContainsKey(track))
        {
            BGMParam p = new BGMParam();
            p.loop = bLoop;
            p.volume = volume;
            p.clip = null;
            bgmParamDict.Add(track, p);
            LoadLocalClip(resName, OnLoadBGMClipCompleted, track);
        }
	}

    public static void LoadLocalClip(string resName, LoadLocalAudioClipDelegate complete, BGMTrack track = BGMTrack.EBT_Track1)
    {
        AudioClip clip = Resources.Load<AudioClip>(resName);
        if (complete != null)
            complete(clip, track);
    }

    public static bool CanPlayMultiTrackBGM()
    {
        return ssGFXQuality.Instance && ssGFXQuality.Instance.CurrentLevel < ssGFXQuality.EQualityLevel.QL_Medium;
    }

	public static void PlayBGM(AudioClip clip, bool bLoop = true, BGMTrack track = BGMTrack.EBT_Track1, float volume = -1)
	{
        if(track < BGMTrack.EBT_TrackCount)
        {
            if (track > BGMTrack.EBT_Track1 && !CanPlayMultiTrackBGM())
                return;

            int index = (int)track;
            if (instance.BkSound[index] == null)
            {
                instance.BkSound[index] = instance.gameObject.AddComponent<AudioSource>();
            }
            AudioSource source = instance.BkSound[index];
		    //Destroy old bg;
		    if(source.clip != null)
		    {
    			try
    			{
    		    	Resources.UnloadAsset(source.clip);
    			}
    			catch (UnityException e)
    			{ 
    				UnityEngine.Debug.Log("Destroy assets " + e.Message);
    			}
    			catch (Exception e)
    			{ 
    				UnityEngine.Debug.Log("Destroy assets " + e.Message);
    			} 
    		}		
            source.clip = clip;
            source.loop = bLoop;
            volume = volume >= 0 ? volume : ssAudioManager.BgmVolume;
            source.volume = volume;
            if (Instance.EnableBGM)
            {
                source.Play();
                ssAudioManager.Instance.BKSoundLogicMute[index] = volume <= 0;
            }
        }
	}


	public static void StopBGM()
	{
        for (BGMTrack index = BGMTrack.EBT_Track1; index < BGMTrack.EBT_TrackCount; index++)
        {
            ssAudioManager.StopBGM(index);
        }
    }

    public static void StopBGM(BGMTrack _track)
    {
        if (_track < BGMTrack.EBT_TrackCount)
        {
            int index = (int)_track;
            AudioSource source = Instance.BkSound[index];
            if (source && source.isPlaying)
            {
                Instance.BKSoundFading[index] = 0;
                Instance.BKSoundLogicMute[index] = false;
                source.Stop();
            }
        }
    }

    public static void DestoryBGM(BGMTrack _track)
    {
        if (_track < BGMTrack.EBT_TrackCount)
        {
            int index = (int)_track;
            AudioSource source = Instance.BkSound[index];
            if (source != null && source.clip != null)
            {
                try
                {
                    Resources.UnloadAsset(source.clip);
                }
                catch (UnityException e)
                {
                    UnityEngine.Debug.Log("Tried to remove an assets " + e.Message);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log("Tried to remove an assets " + e.Message);
                }
            }
        }
    }

    public static void FadeBGM(BGMTrack _track, bool _in)
    {
        if (_track < BGMTrack.EBT_TrackCount)
        {
            int index = (int)_track;
            if (Instance.BKSoundLogicMute[index] == _in)
            {
                AudioSource source = Instance.BkSound[index];
                if (source && source.isPlaying)
                {
                    Instance.BKSoundFading[index] = _in ? 1 : -1;
                    Instance.BKSoundLogicMute[index] = !_in;
                }
            }
        }
    }
	
    public bool PlayAudioClipWithSource(AudioSource source, AudioClip clip, bool loop, float volume = 1f)
    {
        if (!Instance.EnableSfx || null == source || null == clip)
            return false;

        source.clip = clip;
        source.loop = loop;

        source.Play();
        return true;
    }

	/// <summary>
	/// 音效,播完就不管了,如果需要暂时停止或者动态修改音量,用 PlaySfx
	/// </summary>
	/// <param name="resName"></param>
	public static void PlaySfxOnce(string resName)
	{
        if (!Instance.EnableSfx)
            return ;
			
        AudioClip aclip = Resources.Load(resName) as AudioClip;
        if (null != aclip)
        {
            AudioSource.PlayClipAtPoint(aclip, ssUtil.ZeroVect, sfxVolume);
        }
        else
        {
        	UnityEngine.Debug.LogWarning("Can't Find " + resName);
        }
	}

	/// <summary>
	/// 音效
	/// </summary>
	/// <param name="resName"></param>
	/// <param name="loop"></param>
	/// <returns></returns>
    public static AudioSource PlaySfx(string resName, bool loop = false)
    {
        if (!Instance.EnableSfx)
            return null;
			
        AudioClip aclip = Resources.Load(resName) as AudioClip;
		return Instance.PlaySfxAudioClip(aclip, loop, sfxVolume);
	}

    public static AudioSource PlaySfx(AudioClip clip, bool loop = false, float volume = 1f, SoundEffectType type = SoundEffectType.NONE)
    {
        if (!Instance.EnableSfx)
            return null;

		return Instance.PlaySfxAudioClip(clip, loop, sfxVolume * volume, type);
    }
    AudioSource PlaySfxAudioClip(AudioClip clip, bool loop, float volumn, SoundEffectType type = SoundEffectType.NONE)
    {
        if (null == gameObject)
        {
            return null;
        }
        for (int i = 0; i < ssAudioManager.MaxAudioSourceCount; i++)
        {
            if (this.audioS[i] != null 
                && type != SoundEffectType.NONE
                && audioS[i].SoundType == type
                && this.PlayOnlyOnceSoundType.Contains(type) 
                && this.audioS[i].source != null)
            {
                this.audioS[i].source.Stop();
            }
        }
        for (int i = 0; i < ssAudioManager.MaxAudioSourceCount; i++)
        {
            if (this.audioS[i] == null || !this.audioS[i].isPlaying)
            {
                if (this.audioS[i] == null)
                {
                    this.audioS[i] = new SuperAudioSource(gameObject.AddComponent<AudioSource>());
                }

                SuperAudioSource sa = this.audioS[i];
                sa.clip = clip;
                sa.loop = loop;
                sa.volume = volumn;
                sa.pitch = 1.0f;
                sa.SoundType = type;
                sa.Play();
                return sa.source;
            }
        }
        return null;
    }
	
	#region
	public static void StopAllSoundSfx()
	{
		if (instance.gameObject == null)
		{
			return;
		}
		
		AudioSource[] sources = instance.gameObject.GetComponents<AudioSource>();
		foreach (AudioSource source in sources)
		{
			if (source != null && !instance.IsBGM(source))
			{
				source.Stop();
			}
		}
	}
	#endregion

    private List<SoundEffectType> PlayOnlyOnceSoundType = new List<SoundEffectType>();
    public void InitPlayOnlyOnceSoundType()
    {
        this.PlayOnlyOnceSoundType.Clear();
        const string stopFlag = "IgnoreOnlyOncePlayInTimeFlag";
        string flag = Localization.instance.Get(stopFlag);
        for (int i = 0; i < (int)SoundEffectType.COUNT; i++ )
        {
            if (i < flag.Length && flag[i] == '1')
            {
                continue;
            }
            this.PlayOnlyOnceSoundType.Add((SoundEffectType)i);
        }
    }

    public void UnLoadVoicesAndEffects()
    {
        this.RandomSoundEffectList.Clear();
        this.VoiceList.Clear();
		this.RockEffectList.Clear();
        for (int i = 0; i < this.audioS.Length; i++)
        {
            if (this.audioS[i] != null)
            {
                UnityEngine.Object.Destroy(this.audioS[i].source);
                this.audioS[i] = null;
            }
        }
        UnityEngine.Resources.UnloadUnusedAssets();
    }
	
    public void LoadSoundEffectSync(string soundEffectPath)
    {
        if (!this.EnableSfx)
        {
            return;
        }

        this.InitSuperAudioSource();
        if (this.IsQualityLow())
        {
            soundEffectPath += "Low";
        }
        TextAsset asset = Resources.Load(soundEffectPath) as TextAsset;
        string[] lines = asset.text.Split(new char[] { '\n' });
        Resources.UnloadAsset(asset);
        int lineCount = lines.Length;
        int typeCount = (int)SoundEffectType.COUNT;
        string soundFolder = "Sounds/";
        for (int i = 0; i < lineCount; i++)
        {
            string clipPath = soundFolder + lines[i].Replace("\r", string.Empty).Trim();
            AudioClip audio = Resources.Load(clipPath) as AudioClip;
            if (audio == null)
            {
                continue;
            }
            for (int j = 0; j < typeCount; j++)
            {
                string typeStr = ((SoundEffectType)j).ToString();
                if (audio.name.Contains(typeStr) && audio.name.IndexOf(typeStr) == 0)
                {
                    if (!this.RandomSoundEffectList.ContainsKey((SoundEffectType)j))
                    {
                        this.RandomSoundEffectList[(SoundEffectType)j] = new List<AudioClip>();
                    }
                    this.RandomSoundEffectList[(SoundEffectType)j].Add(audio);
                    break;
                }
            }
        }
    }
	
	private bool IsQualityLow()
	{
		if (ssGFXQuality.Instance.CurrentLevel == ssGFXQuality.EQualityLevel.QL_Low || ssGFXQuality.Instance.CurrentLevel == ssGFXQuality.EQualityLevel.QL_VeryLow)
		{
			return true;
		}
		return false;
	}
	
    public void LoadCharacterAudioSync(uint CharacterID)
    {
        if (this.VoiceList.Count > 0)
        {
            this.VoiceList.Clear();
        }

        if (!this.EnableSfx)
        {
            return;
        }

        string characterPath = VoiceCharacterConfigPath + CharacterID.ToString();
        if (IsQualityLow())
        {
            characterPath += "Low";
        }
        TextAsset asset = Resources.Load(characterPath) as TextAsset;
        if (asset == null)
        {
            return;
        }
        string[] lines = asset.text.Split(new char[] { '\n' });
        Resources.UnloadAsset(asset);
        int lineCount = lines.Length;
        int typeCount = (int)VoiceType.COUNT;
        string soundFolder = "Sounds/";
        for (int i = 0; i < lineCount; i++)
        {
            string clipPath = soundFolder + lines[i].Replace("\r", string.Empty).Trim();
            AudioClip audio = Resources.Load(clipPath) as AudioClip;
            if (audio)
            {
                string audioName = audio.name;
                for (int j = 0; j < typeCount; j++)
                {
                    const string lineSeperator = "_";
					
                    string typeStr = ((VoiceType)j).ToString();

                    int typeLen = typeStr.Length;
                    if (audioName.Length >= typeLen && audioName.Contains(typeStr)) 
                    {
                        if (audioName.Length == typeLen || audioName[typeLen] == lineSeperator[0])
                        {
                            if (!this.VoiceList.ContainsKey((VoiceType)j))
                            {
                                this.VoiceList[(VoiceType)j] = new AudioContainer();
                            }
                            this.VoiceList[(VoiceType)j].AddClip(audio);
                            break;
                        }
                    }
                }
            }
            else
            {
                ssLogger.LogWarning("AudioManager:can not find " + clipPath);
            }
        }
    }
	
	public void LoadRockFallEffectSync()
    {
        this.RockEffectList.Clear();
        if (!this.EnableSfx)
        {
            return;
        }
		
		string rockPath = RockEffectPath;
        if (this.IsQualityLow())
        {
            rockPath += "Low";
        }
        TextAsset asset = Resources.Load(rockPath) as TextAsset;
        if (asset == null)
        {
            return;
        }
        string[] lines = asset.text.Split(new char[] { '\n' });
        Resources.UnloadAsset(asset);
        int lineCount = lines.Length;
        int typeCount = (int)RockModeSoundEffect.COUNT;
        string soundFolder = "Sounds/";
        for (int i = 0; i < lineCount; i++)
        {
            string clipPath = soundFolder + lines[i].Replace("\r", string.Empty).Trim();
            AudioClip audio = Resources.Load(clipPath) as AudioClip;
            if (audio == null)
            {
                continue;
            }
			string audioName = audio.name;
			for (int j = 0; j < typeCount; j++)
			{
				const string lineSeperator = "_";
				
				string typeStr = ((RockModeSoundEffect)j).ToString();
				
				int typeLen = typeStr.Length;
				if (audioName.Length >= typeLen && audioName.Contains(typeStr)) 
				{
					if (audioName.Length == typeLen || audioName[typeLen] == lineSeperator[0])
					{
						if (!this.RockEffectList.ContainsKey((RockModeSoundEffect)j))
						{
							this.RockEffectList[(RockModeSoundEffect)j] = new List<AudioClip>();
						}
						this.RockEffectList[(RockModeSoundEffect)j].Add(audio);
						break;
					}
				}
			}
        }
    }
	
	public static AudioSource PlayRockFallEffect(RockModeSoundEffect effect)
    {
		if (instance != null && instance.RockEffectList.ContainsKey(effect))
		{
			List<AudioClip> sounds = instance.RockEffectList[effect];
			return PlaySfx(sounds[UnityEngine.Random.Range(0, sounds.Count)]);
		}
		return null;
	}
    public void PrePlayAllVoicesAndEffect()
    {
        foreach (KeyValuePair<SoundEffectType, List<AudioClip>> kv in this.RandomSoundEffectList)
        {
            if (kv.Value == null)
                continue;
            foreach (AudioClip audio in kv.Value)
            {
                if (null != audio)
                {
                    Instance.PlaySfxAudioClip(audio, false, 0f);
                }
            }
        }
    }

    public AudioSource playVoice(VoiceType type, Vector3 Pos)
    {
        if (this.VoiceList.ContainsKey(type))
        {
            return this.VoiceList[type].Play();
        }
		return null;
    }

    public AudioSource playEffect(SoundEffectType type, Vector3 Pos, bool bLoop = false)
    {
        if (this.RandomSoundEffectList.ContainsKey(type))
        {
            List<AudioClip> sounds = this.RandomSoundEffectList[type];
            return PlaySfx(sounds[UnityEngine.Random.Range(0, sounds.Count)], bLoop, 1f, type);
        }
		return null;
    }

    public bool StopEffect(SoundEffectType type)
    {
        if (this.RandomSoundEffectList.ContainsKey(type))
        {
            if (null == gameObject)
            {
                return true;
            }
            for (int i = 0; i < ssAudioManager.MaxAudioSourceCount; i++)
            {
                if (this.audioS[i] != null
                    && type != SoundEffectType.NONE
                    && audioS[i].SoundType == type
                    && this.audioS[i].source != null)
                {
                    this.audioS[i].source.Stop();
                }
            }
        }
        return false;
    }

    public static void LoadClip(string name, ResManagerEventDelegate loadClipCompleted, ResManagerEventDelegate loadClipError, ThreadPriority priority = ThreadPriority.Normal, params object[] param)
    {
		if (Application.platform != RuntimePlatform.OSXEditor)
	    {
			string url = "file://" + Utility.streamingAssetsPath;
	        ResourceManager.Instance.RequestWWW(url + "/" + name + ".wav", loadClipCompleted, loadClipError, priority, -1, param);
		}
    }

    public void PlayRandomSound(ref List<AudioClip> sounds)
    {
        if (sounds != null && sounds.Count > 0)
        {
            int randomIdx = UnityEngine.Random.Range(0, sounds.Count);
            PlaySfx(sounds[randomIdx]);
        }
    }

    private static void OnLoadBGMClipCompleted(AudioClip clip, BGMTrack track)
    {
        BGMParam p = null;
        if (bgmParamDict.TryGetValue(track, out p))
        {
            p.clip = clip;
            if (AllTrackStandBy())
            {
                var enumerator = bgmParamDict.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    PlayBGM(enumerator.Current.Value.clip, enumerator.Current.Value.loop, enumerator.Current.Key, enumerator.Current.Value.volume);
                }

                bgmParamDict.Clear();
                Instance.bBkSoundLoop = p.loop;
            }
        }
    }
    private static void OnLoadBGMClipCompleted(WWWRequestHandle handler)
    {
        AudioClip clip = handler.RetainAsAudioClip(false, true);
        object[] para = handler.paramArray;
        if (para != null && para.Length > 0)
        {
            BGMTrack track = (BGMTrack)(int)para[0];
            BGMParam p = null;
            if (bgmParamDict.TryGetValue(track, out p))
            {
                p.clip = clip;
                if (AllTrackStandBy())
                {
                    var enumerator = bgmParamDict.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        PlayBGM(enumerator.Current.Value.clip, enumerator.Current.Value.loop, enumerator.Current.Key, enumerator.Current.Value.volume);
                    }
                    
                    bgmParamDict.Clear();
                    Instance.bBkSoundLoop = p.loop;
                }
            }
        }
        handler.Release();
    }
}
