using System.Xml;
using System.IO;
using System.Xml.Serialization;
using Tortadex.Resources;

namespace Tortadex.Logic.GameEngine
{
	public class LevelLoader
	{
		private static LevelLoader instance = new LevelLoader();

		public static LevelLoader Instance
		{
			get 
			{
				return instance;
			}
		}

		public Level LoadLevelXML(string fileName)
		{
			// This instance only supplies the type for the serializer; deserialization replaces
			// it.
			Level l = new Level();
			XmlSerializer ser = new XmlSerializer(l.GetType());

			// A missing file returns null instead of throwing, so callers must check for null.
			if(!File.Exists(fileName)) 
			{
				return null;
			}

			// FileMode.Open throws if the file vanished after the existence check; the constructor
			// never returns null.
			FileStream stream = new FileStream(fileName, FileMode.Open);
			if(stream == null) 
			{
				return null;
			}

			XmlTextReader reader = new XmlTextReader(stream);
			// A null resolver keeps external entities and DTDs from being fetched while reading.
			reader.XmlResolver = null;
			// The stream is closed whether or not deserialization throws.
			try
			{
				l = (Level)ser.Deserialize(reader);
			}
			finally
			{
				stream.Close();
			}
			return l;
		}

		public bool SaveLevelXML(string fileName, Level level)
		{
			XmlSerializer ser = new XmlSerializer(level.GetType());
			// FileMode.Create truncates any existing file, so a failed serialize leaves a partial
			// file behind.
			FileStream fileStream = new FileStream(fileName, FileMode.Create);
			try
			{
				ser.Serialize(fileStream, level);
			}
			finally
			{
				fileStream.Close();
			}
			// The result is always true; failures surface only as exceptions.
			return true;
		}

		/// <summary>
		/// Lists the level files found in the resource manager's level path.
		/// </summary>
		/// <returns>An array of level file paths.</returns>
		public string[] GetLevelIDList()
		{
			// Returns full paths to .xml files in the top directory only, not their level
			// identifiers.
			return System.IO.Directory.GetFiles(ResourceManager.Instance.LevelPath, "*.xml");
		}

	}
}
