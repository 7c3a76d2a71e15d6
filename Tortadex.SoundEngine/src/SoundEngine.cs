using System;
using System.Windows.Forms;
using System.Collections;
using Microsoft.DirectX.DirectSound;
using Tortadex.Resources;
using Tortadex.Utilities.Data;
namespace Tortadex.SoundEngine
{
	public class SoundEngine
	{
		private static readonly SoundEngine instance = new SoundEngine();
		private SoundSettings settings = null;
		private int currentFreeBuffer = 0;
		private Device engineDevice = null;
		private MusicStream[] overlay = null;
		private Cache mSoundCache = new Cache(SoundSettings.Instance.gs_n_soundEffects);
		private SoundEngine()
		{
			settings = SoundSettings.Instance;
			overlay = new MusicStream[settings.gs_n_bgMusic];
			currentFreeBuffer = 0;
		}
		public static SoundEngine Instance
		{
			get
			{
				return instance;
			}
		}

		public bool Initialize(Control owner)
		{
			//This initializes the soundengine. You need to pass it the control in which it will run. With
			//window programming this is simply the form in which it is loaded.
			try
			{
				engineDevice = new Device();
				engineDevice.SetCooperativeLevel(owner, CooperativeLevel.Priority);
				return true;
			}
			catch
			{
				return false;
			}
		}
		//This sets the volume of SoundEffects played with the PlaySound() class.
		public void SetSoundVolume(int vol)
		{
			if (vol<0 || vol>100)
			{
			}
			else
			{
				settings.gs_soundVolume = vol;
			}
			IDictionaryEnumerator cacheEnum = mSoundCache.GetEnumerator();
			while (cacheEnum.MoveNext())
			{
			    SecondaryBuffer buffer = cacheEnum.Value as SecondaryBuffer;

				buffer.Volume = (settings.gs_soundVolume-100)*50;
			}
		}

		//This returns the current volume setting for the Sound Effects.
		public int GetSoundVolume()
		{
			return settings.gs_soundVolume;
		}

		//This sets the volume of background music played with the PlayMusic() class.
		public void SetMusicVolume(int vol)
		{
			if (vol<0 || vol>100)
			{
			}
			else
			{
				settings.gs_musicVolume = vol;
			}
			for(int a=0; a<settings.gs_n_bgMusic; a++)
			{
				if (overlay[a] != null)
				{
					overlay[a].SetVolume((settings.gs_musicVolume - 100) *50);
				}
			}
		}
		//This returns the current volume setting for the Music Effects.
		public int GetMusicVolume()
		{
			return settings.gs_musicVolume;
		}
		
		//Play random sound package, this should be the main code you CALL this engine for.
		public bool PlayRandomSoundFrom(String dirId)
		{
			String path = ResourceManager.Instance.GetRandomSoundFrom(dirId);
			return (path != null) && PlaySound(path);
		}
		//Play a soundEffect. This is the basic way to play sounds.
		public bool PlaySound(String sndFile)
		{
			SecondaryBuffer buffer = null;
			//check if the sound is already loaded
			if(mSoundCache.Contains(sndFile))
			{
				buffer = mSoundCache[sndFile] as SecondaryBuffer;
			}
			else
			{
				if(mSoundCache.CanAddElement)
				{
					//if it can be loaded
					buffer = new SecondaryBuffer(sndFile, this.engineDevice);
					buffer.Volume = (settings.gs_soundVolume - 100) * 50;
					//save it for later
					mSoundCache.Add(sndFile, buffer);
				}
				else
				{
					Console.WriteLine("Could not play sound. All sound buffers in use.");
					return false;
				}
			}
			//if it isn't already playing play it again
			if (!buffer.Status.Playing)
			{
				buffer.Play(0, BufferPlayFlags.Default);
				Console.WriteLine("played");
			}

			return true;
		}
		public void PlayMusic()
		{
			for (int i = 0; i < settings.gs_n_bgMusic; i++)
			{
				if (overlay[i] != null)
				{
					overlay[i].PlayMusic();
				}
			}
		}

		public void SetMusicFromId(String id)
		{

			ClearMusic();
			overlay[0] = new MusicStream();
			overlay[0].gs_musicFilename = ResourceManager.Instance.MusicPath + id;

		}

		public void PlayMusic(String filename, int stream)
		{

			if (overlay[stream] == null)
			{
				overlay[stream] = new MusicStream();
				overlay[stream].PlayMusic(filename);
			}
			else
			{
				overlay[stream].PlayMusic(filename);
			}
		}
		public void StopMusic()
		{
			for (int i = 0; i < settings.gs_n_bgMusic; i++)
			{
				StopMusic(i);
			}

		}
		public void StopMusic(int stream)
		{
			if (overlay[stream] != null)
			{
				overlay[stream].StopMusic();
			}
		}
		//This pauses the background music.
		public void PauseMusic()
		{
			for (int i = 0; i < settings.gs_n_bgMusic; i++)
			{
				PauseMusic(i);
			}
		}
		public void PauseMusic(int stream)
		{
			if (overlay[stream] != null)
			{
				overlay[stream].PauseMusic();
			}
		}
		public void ClearMusic()
		{
			StopMusic();
			for (int i = 0; i < settings.gs_n_bgMusic; i++)
			{
				overlay[i] = null;
			}
		}
		public String getStreamFilename(int stream)
		{
			if (overlay[stream] != null)
			{
				return overlay[stream].gs_musicFilename;
			}
			return "No file loaded.";
		}
		public void SetNextFileOnStream(String filename, int stream)
		{
			if (overlay[stream] == null)
			{
				overlay[stream] = new MusicStream();
			}
			overlay[stream].gs_musicFilename = filename;
		}
		public void RemoveStream(int stream)
		{
			if (overlay[stream] != null)
			{
				overlay[stream].StopMusic();
				overlay[stream] = null;
			}
		}
	}
}
