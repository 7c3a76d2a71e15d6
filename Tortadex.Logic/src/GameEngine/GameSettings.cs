/*
 * A single shared instance holds engine-wide tuning values as plain fields with built-in defaults,
 * exposed through sv_-prefixed properties that store whatever they are given without range checks.
 * GameEngine.RunThread reads sv_updateRate and sv_timescale on every loop pass to size each step,
 * so changes to those two apply from the next pass onward.
 */
namespace Tortadex.Logic.GameEngine
{
	/// <summary>
	/// Holds engine wide settings - stored in variables named sv_thisVar.
	/// </summary>
	public class GameSettings
	{
		/// <summary>
		/// Created eagerly when the class is first used; both constructors are private, so Instance
		/// is the only way to reach the settings.
		/// </summary>
		private static GameSettings instance = new GameSettings();

		private int iDifficulty = 3;
		private int iPhysicsDetail = 0;
		private float fTimeScale = 1.0f;
		private bool bCheatsEnabled = false;
		private uint uiMaxParticles = 1000;
		private uint uiParticleLoadRate = 25;
		private uint uiMaxItems = 100;
		private uint uiItemLoadRate = 25;
		private uint uiMaxActors = 100;
		private uint uiActorLoadRate = 25;
		private uint uiMaxTerrainObjects = 1000;
		private uint uiTerrainObjectLoadRate = 25;
		private uint uiMaxCollisionBoxes = 100;
		private uint uiMaxInternalRects = 15;
		private uint uiMaxInternalTris = 15;
		//number of miliseconds between rendering/physics updates
		private uint uiUpdateRate = 22;
		private uint uiMaxStages = 10;

		public static GameSettings Instance 
		{
			get 
			{
				return instance;
			}
		}
		
		public uint sv_maxCollisionBoxes
		{
			get 
			{
				return uiMaxCollisionBoxes;
			}
			set
			{
				uiMaxCollisionBoxes = value;
			}
		}

		public uint sv_maxInternalRects
		{
			get 
			{
				return uiMaxInternalRects;
			}
			set
			{
				uiMaxInternalRects = value;
			}
		}

		public uint sv_maxInternalTris 
		{
			get 
			{
				return uiMaxInternalTris;
			}
			set
			{
				uiMaxInternalTris = value;
			}
		}

		public int sv_difficulty 
		{
			get 
			{
				return iDifficulty;
			}
			set
			{
				iDifficulty = value;
			}
		}

		/// <summary>
		/// Divides the update rate in RunThread: with the default 22 ms, a timescale of 2.0 gives
		/// (int)(22 / 2.0f) = 11 ms steps, and 0.5 gives 44 ms.
		/// </summary>
		public float sv_timescale
		{
			get 
			{
				return fTimeScale;
			}
			set
			{
				fTimeScale = value;
			}
		}

		public bool sv_cheats
		{
			get 
			{
				return bCheatsEnabled;
			}
			set
			{
				bCheatsEnabled = value;
			}
		}

		public uint sv_maxParticles
		{
			get 
			{
				return uiMaxParticles;
			}
			set
			{
				uiMaxParticles = value;
			}
		}
		public uint sv_particleLoadRate
		{
			get 
			{
				return uiParticleLoadRate;
			}
			set
			{
				uiParticleLoadRate = value;
			}
		}
		public uint sv_maxItems
		{
			get 
			{
				return uiMaxItems;
			}
			set
			{
				uiMaxItems = value;
			}
		}
		public uint sv_itemLoadRate
		{
			get 
			{
				return uiItemLoadRate;
			}
			set
			{
				uiItemLoadRate = value;
			}
		}
		public uint sv_maxActors
		{
			get 
			{
				return uiMaxActors;
			}
			set
			{
				uiMaxActors = value;
			}
		}
		public uint sv_actorLoadRate
		{
			get 
			{
				return uiActorLoadRate;
			}
			set
			{
				uiActorLoadRate = value;
			}
		}
		public uint sv_maxTerrainObjects
		{
			get 
			{
				return uiMaxTerrainObjects;
			}
			set
			{
				uiMaxTerrainObjects = value;
			}
		}
		public uint sv_TerrainObjectLoadRate
		{
			get 
			{
				return uiTerrainObjectLoadRate;
			}
			set
			{
				uiTerrainObjectLoadRate = value;
			}
		}
		public int sv_physicsDetail
		{
			get 
			{
				return iPhysicsDetail;
			}
			set
			{
				iPhysicsDetail = value;
			}
		}
		/// <summary>
		/// Milliseconds between engine steps before timescale is applied; RunThread sleeps for
		/// whatever part of the step the current state's Step call did not use.
		/// </summary>
		public uint sv_updateRate
		{
			get 
			{
				return uiUpdateRate;
			}
			set
			{
				uiUpdateRate = value;
			}
		}
		public uint sv_maxStages
		{
			get 
			{
				return uiMaxStages;
			}
			set
			{
				uiMaxStages = value;
			}
		}
		/// <summary>
		/// Field initializers run before this body, so every setting already holds its default
		/// here.
		/// </summary>
		private GameSettings()
		{
			//all init is done in the class declaration
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the same field defaults apply and fileName
		/// has no effect on them.
		/// </summary>
		private GameSettings(string fileName) 
			: this()
		{
		}
	}
}
