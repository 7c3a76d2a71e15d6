namespace Tortadex.Logic.GameEngine
{
	/* 
		This class supplies faction data, such as the faction name.   
	*/ 

	public class GameFaction
	{
		/// <summary>
		/// Null until it is set; nothing here checks the value.
		/// </summary>
		private string strFactionName;

		public string Name
		{
			get 
			{
				return strFactionName;
			}
			set 
			{
				strFactionName = value;
			}
		}

		public GameFaction()
		{
			strFactionName = null;
		}


	}

}
