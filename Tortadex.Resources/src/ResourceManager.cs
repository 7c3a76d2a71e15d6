/*
 * Holds one shared set of resource locations: a base directory, which defaults to the
 * application's base directory, and a folder name for each resource kind. Each path property joins
 * BasePath and a folder name with a trailing slash every time it is read, so changing either
 * through its setter changes every later path. GetRandomSoundFrom builds on SoundPath to pick a
 * sound file.
 */
using System;
using System.IO;


namespace Tortadex.Resources {
	/// <summary>
	/// Centralised access to resources-paths and utilities
	/// </summary>
	public class ResourceManager {
		private static ResourceManager mg_Instance = new ResourceManager();

		/// <summary>
		/// Private constructor which sets up default paths.  Private to implement singleton pattern.
		/// </summary>
		private ResourceManager() {
			m_BasePath = AppDomain.CurrentDomain.BaseDirectory;
		}

		private string m_BasePath;
		private Random mRandomGenerator = new Random();

		private string m_ImageDirName = "images";
		private string m_LevelDirName = "levels";
		private string m_MusicDirName = "music";
		private string m_TextDirName = "text";
		private string m_SoundDirName = "sound_effects";

		/// <summary>
		/// Singleton- returns one and only instance of ResourceManager
		/// </summary>
		public static ResourceManager Instance{
			get {return mg_Instance;}
		}

		/// <summary>
		/// Full path to the application's base directory</summary>
		public string BasePath {
			get {return m_BasePath;}
			set {m_BasePath = value;}
		}

		public string ImageDirName {
			get {return m_ImageDirName;}
			set {m_ImageDirName = value;}
		}

		public string LevelDirName {
			get {return m_LevelDirName;}
			set {m_LevelDirName = value;}
		}

		public string MusicDirName {
			get {return m_MusicDirName;}
			set {m_MusicDirName = value;}
		}

		public string TextDirName {
			get {return m_TextDirName;}
			set {m_TextDirName = value;}
		}

		public string SoundDirName {
			get {return m_SoundDirName;}
			set {m_SoundDirName = value;}
		}

		public string ImagePath {
			// The concatenation adds no separator after BasePath, so a BasePath of "/game" gives
			// "/gameimages/"; any value set through BasePath needs its own trailing separator.
			get {return BasePath + ImageDirName + "/";}
		}

		public string LevelPath {
			get {return BasePath + LevelDirName + "/";}
		}

		public string MusicPath {
			get {return BasePath + MusicDirName + "/";}
		}

		public string SoundPath {
			get {return BasePath + SoundDirName + "/";}
		}

		public string GetRandomSoundFrom(string dirId)
		{
			// dirId names a subfolder of SoundPath. Null is returned if that folder does not exist
			// or holds no .wav files; otherwise each file's full path has an equal chance of being
			// chosen.
			DirectoryInfo di = new DirectoryInfo(SoundPath + dirId);
			if (di.Exists) {
				FileInfo[] files = di.GetFiles("*.wav");
				if (files.Length > 0) {
					return files[mRandomGenerator.Next(files.Length)].FullName;
				}
			}
			return null;
		}


		public string TextPath {
			get {return BasePath + TextDirName + "/";}
		}
	}
}
