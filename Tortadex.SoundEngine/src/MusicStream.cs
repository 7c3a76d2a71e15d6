/*
 * Plays one music file through a DirectX Audio object and loops it with a background thread. The
 * thread sleeps for the rest of the track, then calls PlayMusic again while looping is set.
 * Setting the filename replaces the player. PlayMusic starts the player and a fresh timer thread.
 * PauseMusic toggles playback and re-times the thread from the current position.
 */
using System;
using System.Threading;
using Microsoft.DirectX.AudioVideoPlayback;
namespace Tortadex.SoundEngine
{
	public class MusicStream
	{
		public string gs_musicFilename
		{
			get
			{
				return musicFilename;
			}
			set
			{
				// Any old player is stopped and disposed first; if loading fails it stays null,
				// and PlayMusic then returns at once.
				musicFilename = value;
				if (mp3Player!=null)
				{
					mp3Player.Stop();
					mp3Player.Dispose();
					mp3Player = null;
				}
				if (musicFilename == null)
				{
					return;
				}
				try
				{
					mp3Player = new Audio(musicFilename);
					// Maps the 0–100 setting to 0 down to -5000: 100 gives 0, and 60 gives -2000.
					mp3Player.Volume = (settings.gs_musicVolume - 100) *50;
				}
				catch (Exception e)
				{
					Console.WriteLine("MP3 player could not load file: "+musicFilename);
				}
			}
		}
		public void SetVolume(int vol)
		{
			if (mp3Player!=null)
			{
				mp3Player.Volume = vol;
			}
		}
		public void Loop(bool loop)
		{
			looping = loop;
		}
		private SoundSettings settings = null;
		private Audio         mp3Player = null;
		private Thread        musicLoopThread = null;
		private String        musicFilename = null;
		private int           duration = 0;
		private bool          looping = true;
		public MusicStream()
		{
			settings = SoundSettings.Instance;
		}
		private void WaitAndLoop()
		{
			Thread.Sleep(duration);
			if (looping)
			{
				PlayMusic();
			}
		}
		public void PlayMusic(String filename)
		{
			PlayMusic(filename, true);
		}
		public void PlayMusic(String filename, bool loop)
		{
			gs_musicFilename = filename;
			looping = loop;
			PlayMusic();
		}
		public void PlayMusic()
		{
			// When WaitAndLoop calls this, oldThread is the running thread, so the new timer must
			// start before it is aborted.
			Thread oldThread = musicLoopThread;
			if (musicFilename == null || mp3Player == null)
			{
				return;
			}
			mp3Player.Play();
			// Duration is in seconds, so 183.5 becomes a sleep of 183500 ms.
			duration = (int)(mp3Player.Duration * 1000);
			musicLoopThread = new Thread(new ThreadStart(this.WaitAndLoop));
			musicLoopThread.IsBackground = true;
			musicLoopThread.Start();
			if (oldThread!=null)
			{
				oldThread.Abort();
			}
		}
		public void StopMusic()
		{
			if (mp3Player!=null)
			{
				mp3Player.Stop();
			}
			if (musicLoopThread!=null)
			{
				musicLoopThread.Abort();
			}
		}
		public void PauseMusic()
		{
			if (mp3Player != null)
			{
				if (mp3Player.Paused)
				{
					mp3Player.Play();
					// Waits only for the rest of the track: a 180 s track paused at 60 s gives
					// 120000 ms.
					duration = (int)((mp3Player.Duration - mp3Player.CurrentPosition) * 1000);
					musicLoopThread = new Thread(new ThreadStart(this.WaitAndLoop));
					musicLoopThread.IsBackground = true;
					musicLoopThread.Start();
				}
				else
				{
					mp3Player.Pause();
					if (musicLoopThread != null)
					{
						musicLoopThread.Abort();
					}
				}
			}
		}
	}
}
