/*
 * Static wrapper that forwards music and sound-effect calls to SoundManager and turns
 * dot-separated animation event names into those calls. handlerSpineEvent is the entry point for
 * event strings. The two music-volume helpers derive a volume from SoundManager's stored setting,
 * while the other methods pass their arguments straight through.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI;


public sealed class GameSoundManager
{
	
	public static void startConfigAll()
	{
		SingletonData<SoundManager>.Instance.configAll ();
	}
	
	public static AudioClip loadButtonSFX()
	{
		string fileId="ButtonClick";
		
		// The id is lowercased before lookup, so "ButtonClick" is resolved as "buttonclick"
		// through getFileName.
		fileId = fileId.ToLower();
		
		AudioClip fileData = SingletonData<FileUtils>.Instance.LoadFromFile<AudioClip>(SingletonData<SoundManager>.Instance.getFileName(fileId));
		
		return fileData;
	}
	
	
	public static void handlerSpineEvent(string eventName)
	{
		// The format is kind.command.name: "sound.play.hit" plays effect "hit" at volume 1.0,
		// "sound.stop.hit" stops it, and "music.reduce" and "music.recover" change the music
		// volume. Other combinations do nothing.
		string[] paramStringArr = eventName.Split('.');
		
		List<string> params_arr = new List<string>();
		foreach (string s in paramStringArr) {
			params_arr.Add (s);
		}
		
		if (params_arr.Count > 0)
		{
			string eventId = ListConvert.stringValue(params_arr, 0); 
			if(eventId != null)
			{
				
				string commandId = ListConvert.stringValue(params_arr, 1);
				string name = ListConvert.stringValue(params_arr, 2); 
				
				if(eventId=="sound")
				{
					if(commandId!=null)				
					{ 
						if(commandId=="play")
							playSFX(name,1.0f);
						else if (commandId=="stop")
							stopSFX(name);
						
					}                                                       
				}
				else if(eventId=="music")
				{
					if(commandId=="reduce")
						reduceMusicVolume();
					else if(commandId=="recover")
						recoverMusicVolume();
				}
				
			}
		}
	}
	
	
	public static void playMusic(string audioId, float volume = 1.0f, float delay = 0.0f)
	{
		SoundManager.playMusic (audioId, volume, delay);
	}	
	
	public static void playSFX(string sfxName, float volume = 1.0f)
	{
		SoundManager.playSFX (sfxName, volume);
	}
	
	public static void stopSFX(string sfxName)
	{
		SoundManager.stopSFX(sfxName);
	}
	
	
	public static void reduceMusicVolume()
	{
		float volume = SoundManager.getMusicVolumeSetting ();
		// Lowers the music to 70% of the stored setting, so a setting of 0.8 plays at 0.56.
		setMusicVolume (volume * 0.7f);
	}
	
	public static void recoverMusicVolume()
	{
		float volume = SoundManager.getMusicVolumeSetting ();
		// Sets the volume back to the stored setting read from SoundManager.
		setMusicVolume (volume);
	}
	
	
	public static void setMusicVolume(float volume)
	{
		SoundManager.setMusicVolume (volume);
	}
	
	
	public static void stopMusic()
	{
		SoundManager.stopMusic ();
	}
	
	public static void pauseMusic()
	{
		SoundManager.pauseMusic ();
	}
	
	public static void resumeMusic()
	{
		SoundManager.resumeMusic ();
	}
	
}
