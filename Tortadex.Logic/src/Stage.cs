using System;
using System.Collections;
using System.Xml.Serialization;

using Tortadex.Logic.Physics;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Controllers;

namespace Tortadex.Logic
{
	/// <summary>
	/// This class encapsulats a level in Tortadex.
	/// </summary>
	public class Stage
	{
		private float fPhysicsScale;
		
		/// <summary>
		/// Game settings
		/// </summary>
		GameSettings settings = null;
		
		/// <summary>
		/// Objects
		/// </summary>
		WorldObject[] items = null;
		WorldObject[] particles = null;
		WorldObject[] actors = null;
		WorldObject[] terrain = null;
		/// <summary>
		/// Defaults to 0, so PlayerActor reads actors[0] until set; an index outside the actor
		/// array throws on read.
		/// </summary>
		int playerActorIndex = 0;
		
		/// <summary>
		/// Backgrounds
		/// </summary>
		ArrayList mBackgrounds = new ArrayList();
		
		/// <summary>
		/// Other stuff in the stage
		/// </summary>
		CollisionBox[] collisionBoxes = null;
		int mWidth;
		int mHeight;
		float mZoomFactor = 1.0f;
		Point mViewCenter = new Point(0, 0, 0);
		
		/*
		 * Creation and property access
		 */
		
		/// <summary>
		/// Default constructor - create an empty stage.
		/// </summary>
		public Stage()
		{
			fPhysicsScale = 1.0f;
			
			/* itemList[0] is always the player */
			settings = GameSettings.Instance;
			// Array sizes are fixed from the game settings when the stage is built; later changes
			// to the settings do not resize them.
			items = new WorldObject[settings.sv_maxItems];
			particles = new WorldObject[settings.sv_maxParticles];
			actors = new WorldObject[settings.sv_maxActors];
			terrain = new WorldObject[settings.sv_maxTerrainObjects];
			collisionBoxes = new CollisionBox[settings.sv_maxCollisionBoxes];
			
			strStageName = "NoName";
		}
		
		/// <summary>
		/// Set or retrieve the number of inches per pixel in the physics representation.
		/// </summary>
		public float physicsScale
		{
			get { return fPhysicsScale; }
			// No range check; zero or negative values are stored as given.
			set { fPhysicsScale = value; }
		}
		
		/*
		 * Stage item list access
		 */
		
		public WorldObject[] itemList
		{
			get
			{
				// The player actor is copied into slot 0 on every read, so whatever was stored
				// there is overwritten and slot 0 always mirrors actors[PlayerActorIndex].
				items[0] = actors[playerActorIndex];
				return items;
			}
			
			// Replacing the array also replaces slot 0, which the getter then overwrites with the
			// player.
			set { items = value; }
		}
		
		public WorldObject[] particleList
		{
			get { return particles; }
			set { particles = value; }
		}
		
		public WorldObject[] actorList
		{
			get { return actors; }
			set { actors = value; }
		}
		
		public WorldObject[] terrainList
		{
			get { return terrain; }
			set { terrain = value; }
		}
		
		public CollisionBox[] CollisionBoxes
		{
			get { return collisionBoxes; }
			set { collisionBoxes = value; }
		}
		
		/*
		 * Access to the backgrounds
		 */
		
		public LevelBackground[] Backgrounds
		{
			get
			{
				// Returns a new array each call; edits to the array do not reach the stored list.
				return (LevelBackground[])mBackgrounds.ToArray( typeof(LevelBackground) );
			}
			
			set
			{
				mBackgrounds.Clear();
				mBackgrounds.AddRange( value );
				// The set is kept sorted only here; AddBackground appends without sorting, so
				// order holds only until the next add.
				mBackgrounds.Sort();
			}
		}
		
		/// <summary>
		/// Retrieve the current count of backgrounds for this stage.
		/// </summary>
		/// <returns>The number of backgrounds asociated with the Stage.</returns>
		public int GetBackgroundCount()
		{
			return mBackgrounds.Count;
		}
		
		/// <summary>
		/// Add a background to the stage.
		/// </summary>
		/// <param name="lb">LevelBackground to add to the stage.</param>
		public void AddBackground( LevelBackground lb )
		{
			mBackgrounds.Add( lb );
		}
		
		public void removeBackground( LevelBackground lb )
		{
			mBackgrounds.Remove( lb );
		}

		public LevelBackground GetBackgroundAt( int index )
		{
			// Throws if index is outside 0 to GetBackgroundCount() - 1.
			return (LevelBackground)mBackgrounds[index];
		}
		
		/*
		 * Utility methods
		 */
		
		/// <summary>
		/// Get the player actor.
		/// </summary>
		public WorldObject PlayerActor
		{
			get
			{
				return actorList[ PlayerActorIndex ];
			}
		}
		
		/// <summary>
		/// Get/Set the player's index in the actor list
		/// </summary>
		public int PlayerActorIndex
		{
			get { return playerActorIndex; }
			set { playerActorIndex = value; }
		}

		/// <summary>
		/// Get/Set the camera zoom factor
		/// </summary>
		public float ZoomFactor
		{
			get { return mZoomFactor; }
			set { mZoomFactor = value; }
		}

		/// <summary>
		/// Get/Set the camera center
		/// </summary>
		public Point ViewCenter
		{
			get { return mViewCenter; }
			set { mViewCenter = value; }
		}
		
		public int Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}
		
		public int Height
		{
			get { return mHeight; }
			set { mHeight = value; }
		}
		
		[XmlIgnore]
		public Point LevelCenter
		{
			// Divides as floats, so an odd width keeps the half, e.g. width 801 gives 400.5.
			get { return new Point( (Width / 2.0f), (Height / 2.0f), 0.0f); }
		}
		
		/// <summary>
		/// What's the name of this stage?
		/// </summary>
		public string StageName
		{
			get { return strStageName; }
			set { strStageName = value; }
		}

		/// <summary>
		/// Stage's name.
		/// </summary>
		private string strStageName;
	}

}
