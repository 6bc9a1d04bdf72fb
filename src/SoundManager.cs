/*
 * Wraps the global AudioController behind static helpers and stores the music and sound settings.
 * OnInit instantiates the AudioController prefab, keeps it across scene loads and gives it the
 * AudioListener. The config methods read the stored switch and volume values and push them to the
 * music and SFX categories. Play, pause and stop helpers forward to AudioController, and the stop
 * helpers skip the call when no controller instance exists.
 */
using UnityEngine;

sealed internal class SoundManager : SingletonData<SoundManager>
{
	public const string kAudioFileSuffix = "ogg";
	public const string kGameMusicSwitch = "GameMusicSwitch";
	public const string kGameMusicVolume = "GameMusicVolume";
	public const string kGameSFXSwitch = "GameSFXSwitch";
	public const string kGameSFXVolume = "GameSFXVolume";
	
	public const float kDefaultMusicVolume = 1f;
	public const float kDefaultSFXVolume = 1f;

    public const string CategoryMusic = "Music";
	public const string CategorySFX = "SFX";

	/// <summary>
	/// The instantiated object is hidden in the hierarchy and marked DontDestroyOnLoad, so the
	/// controller and its AudioListener persist across scene changes.
	/// </summary>
	protected override void OnInit()
	{
        Common.PropertyTestLog("Profile SoundManager OnInit ");
        
        var audioController = SingletonData<FileUtils>.Instance.LoadFromFile<Transform>("AudioController.prefab");

        Common.PropertyTestLog("Profile SoundManager LoadFromFile ");

        var gameObject = Object.Instantiate(audioController).gameObject;
        Common.PropertyTestLog("Profile SoundManager Instantiate ");

        gameObject.hideFlags = HideFlags.HideInHierarchy;
        gameObject.SetActive(true);

        Common.PropertyTestLog("Profile SoundManager SetActive ");

        Object.DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<AudioListener>();

        Common.PropertyTestLog("Profile SoundManager AddComponent GetCategory ");
	}
	
	/// <summary>
	/// Reapplies the stored settings, music first and then SFX. Each switch sets mute, and each
	/// saved volume is set on its category.
	/// </summary>
	public void configAll()
	{
		configMusic();
		configSFX();
	}
	
	public static void configMusic()
	{
		var musicEnable = getMusicSwitchSetting();
		setMusicMuted(!musicEnable);
		
		var musicVolume = getMusicVolumeSetting();
		setMusicVolume(musicVolume);
	}
	
	public static void configSFX()
	{
		var sfxEnable = getSFXSwitchSetting();
		setSFXMuted(!sfxEnable);
		
		var sfxVolume = getSFXVolumeSetting();
		setSFXVolume(sfxVolume);
	}

	/// <summary>
	/// Applies only to controllers flagged as additional, and copies just the two switches, not the
	/// volumes.
	/// </summary>
	public static void configWithComponent(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		
		var audioComponent = go.GetComponent<AudioController>();
		if (audioComponent == null)
		{
			return;
		}

		if (!audioComponent.isAdditionalAudioController)
		{
			return;
		}
		
		var musicEnable = getMusicSwitchSetting();
		audioComponent.musicEnabled = musicEnable;
		
		var soundEnable = getSFXSwitchSetting();
		audioComponent.soundMuted = !soundEnable;
	}
	
	public string getFileName(string fileName)
	{
		return string.Format("{0}.{1}", fileName, kAudioFileSuffix);
	}

	/// <summary>
	/// Starts audioId only when no music is currently playing. A track that is already playing,
	/// even a different one, is left alone.
	/// </summary>
	public static void replayMusicAfterSetting(string audioId)
	{
		var currenAudio = AudioController.GetCurrentMusic();
		if (!ObjectConvert.isNull(currenAudio))
		{
			return;
		}

		playMusic(audioId);
	}

	/// <summary>
	/// index must fall within the audio item's subItems.
	/// </summary>
	public static float getAudioLength(string audioId,int index=0)
    {
		var audioItem = AudioController.GetAudioItem(audioId);
        return audioItem.subItems[index].Clip.length;
    }
	
	//music begin
	public static void setMusicMuted(bool muted)
	{
		AudioController.EnableMusic(!muted);
	}
	
	public static void setMusicVolume(float volume)
	{
		AudioController.SetCategoryVolume(CategoryMusic, volume);
	}

	/// <summary>
	/// Returns null when AudioController does not start the music; otherwise it logs each
	/// sub-item's clip and returns the object.
	/// </summary>
	public static AudioObject playMusic(string audioId, float volume = 1f, float delay = 0f)
	{
		var obj = AudioController.PlayMusic(audioId, volume, delay);
		if (obj == null)
		{
			return null;
		}

		var items = obj.audioItem.subItems;
		foreach (var item in items)
		{
            Debug.Log("item.Clip: " + item.Clip);
		}
		return obj;
	}
	
	public static void pauseMusic()
	{
		AudioController.PauseMusic();
	}
	
	public static void resumeMusic()
	{
		AudioController.UnpauseMusic();
	}
	
	/// <summary>
	/// Returns early when no AudioController instance exists, as stopSFX does below.
	/// </summary>
	public static void stopMusic()
	{
		if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == null)
		{
            return;
		}

		AudioController.StopMusic();
	}
	//end music
	
	public static void setSFXMuted(bool muted)
	{
		// Also sets the FairyGUI stage sound volume to 0 or 1, so UI sounds such as button clicks
		// follow this switch but not the SFX volume.
		AudioController.MuteSound(muted);
		FairyGUI.Stage.inst.soundVolume = muted ? 0: 1;
	}

	public static void setSFXVolume(float volume)
	{
		AudioController.SetCategoryVolume(CategorySFX, volume);
	}
	
	public static AudioObject playSFX(string audioId, float volume = 1f)
	{
        return AudioController.Play(audioId, volume);
	}
	
	public static void stopSFX(string audioId)
	{
		if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == null)
		{
			return;
		}
		
		AudioController.Stop(audioId);
	}

	public static void pauseSFX()
	{
		AudioController.PauseCategory(CategorySFX);
	}
	
	public static void resumeSFX()
	{
		AudioController.UnpauseCategory(CategorySFX);
	}
	
	public static void stopSFX()
	{
		if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == null)
		{
			return;
		}
		
		AudioController.StopCategory(CategorySFX);
	}
	//end sound
	
	public static bool getMusicSwitchSetting()
    {
        return Common.getCustomSwitch(kGameMusicSwitch);
    }

    public static float getMusicVolumeSetting()
    {
        // An unset volume falls back to 1 through the default passed to getCustomValue.
        return ObjectConvert.toFloat(Common.getCustomValue(kGameMusicVolume, kDefaultMusicVolume));
    }

    public static bool getSFXSwitchSetting()
    {
        return Common.getCustomSwitch(kGameSFXSwitch);
    }

    public static float getSFXVolumeSetting()
    {
        return ObjectConvert.toFloat(Common.getCustomValue(kGameSFXVolume, kDefaultSFXVolume));
    }

    public static void setMusicSwitchSetting(bool value)
    {
        // These setters only store values; configMusic or configSFX must run before they take
        // effect.
        Common.setCustomSwitch(value, kGameMusicSwitch);
    }

    public static void setMusicVolumeSetting(float volume)
    {
        Common.setCustomValue(volume, kGameMusicVolume);
    }

    public static void setSFXSwitchSetting(bool value)
    {
        Common.setCustomSwitch(value, kGameSFXSwitch);
    }

    public static void setSFXVolumeSetting(float volume)
    {
        Common.setCustomValue(volume, kGameSFXVolume);
    }
}
