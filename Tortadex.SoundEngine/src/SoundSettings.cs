/*
 * Holds the shared sound configuration in one static instance: how many sound effects the cache
 * keeps, how many music streams exist, and the effect and music volumes on a 0–100 scale.
 */
using System;
namespace Tortadex.SoundEngine
{
	public class SoundSettings
	{
		private int n_soundEffects;
		private int n_bgMusic;
		private int soundVolume;
		private int musicVolume;
		private static SoundSettings instance = new SoundSettings();
		private SoundSettings()
		{
			n_soundEffects = 64;
			n_bgMusic = 5;
			soundVolume = 100;
			musicVolume = 100;
		}
		/// <summary>
		/// fileName is not read; only the defaults are applied.
		/// </summary>
		private SoundSettings(String fileName) : this()
		{}
		public static SoundSettings Instance
		{
			get
			{
				return instance;
			}
			// SoundEngine and MusicStream copy the instance when they are built, so a replacement
			// reaches only objects created afterwards.
			set
			{
				instance = value;
			}
		}
		public int gs_n_soundEffects
		{
			get
			{
				return n_soundEffects;
			}
			set
			{
				n_soundEffects = value;
			}
		}
		public int gs_n_bgMusic
		{
			get
			{
				return n_bgMusic;
			}
			set
			{
				n_bgMusic = value;
			}
		}
		public int gs_soundVolume
		{
			get
			{
				return soundVolume;
			}
			set
			{
				soundVolume = value;
			}
		}
		public int gs_musicVolume
		{
			get
			{
				return musicVolume;
			}
			set
			{
				musicVolume = value;
			}
		}
	}
}
