/*
 * Holds one shared set of physics tunables: gravity, fighter gravity, terminal velocity, walk and
 * jump speeds, collision and particle limits, a god-mode flag and fixed colors. Callers reach it
 * through the static Instance, and the private constructors mean only this class creates one. The
 * nested enums name the int codes used elsewhere: player action states, directions, and the
 * results a rectangle returns from intersectionAction. Defaults are set once in the parameterless
 * constructor.
 */
using System.Drawing;

namespace Tortadex.Logic.Physics
{
	public class PhysicsSettings
	{
		/// <summary>
		/// The ActionState values of a player; PhysicsMerc tests them by these names.
		/// </summary>
		public enum enumPlayerActionStates
		{
			/// <summary>
			/// ActionState stores these as plain ints, so each number must stay distinct; the slope
			/// states come after the whipping states, at 10 to 13.
			/// </summary>
			StandingLeft        = 0,
			StandingRight		= 1,
			WalkingLeft			= 2,
			WalkingRight		= 3,
			JumpingLeft			= 4,
			JumpingRight		= 5,
			FallingLeft			= 6,
			FallingRight		= 7,
			WhippingLeft		= 8,
			WhippingRight		= 9,
			WalkingUpSlopeRight = 10,
			WalkingDownSlopeLeft= 11,
			WalkingUpSlopeLeft		= 12,
			WalkingDownSlopeRight	= 13
		};

		public enum enumDirection
		{
			Up			= 0,
			Down		= 1,
			Left		= 2,
			Right		= 3,
			UpLeft		= 4,
			UpRight		= 5,
			DownLeft	= 6,
			DownRight	= 7,
			Center		= 8,
		}

		public enum enumActions
		{
			/// <summary>
			/// PhysicsRectangle.intersectionAction returns these cast to int, and the base class
			/// always returns DoNothing (0).
			/// </summary>
			DoNothing		= 0,
			Remove			= 1,
			CheckAgain		= 2
		}

		/// <summary>
		/// Created eagerly at type load; the public setter lets the whole settings object be
		/// replaced at runtime.
		/// </summary>
		private static PhysicsSettings instance = new PhysicsSettings();
		private Vector vecTerminalVelocity;
		private Vector vecGravity;
		private Vector vecMercGravity;
		/// <summary>
		/// The colors have no setters and stay at the values set in the constructor.
		/// </summary>
		private System.Drawing.Color cWhite;
		private System.Drawing.Color cYellow;
		private System.Drawing.Color cBlue;
		private System.Drawing.Color cRed;
		private System.Drawing.Color cGreen;
		private System.Drawing.Color cBlack;
		private System.Drawing.Color cGray;
		/// <summary>
		/// Defaults to false; when true, PhysicsMerc.specificUpdates resets the fighter's health to
		/// 100 on every update.
		/// </summary>
		private bool bGodMode;

		private int iConsecutiveCollisionsAllowed;
		private int iParticleLifeSpan;
		private int iParticleBounceLimit;

		private float fJumpVelocity;
		private float fJumpForwardVelocity;
		/// <summary>
		/// PhysicsMerc truncates this to an int before comparing it with horizontal speed, so 8.5
		/// would act as 8.
		/// </summary>
		private float fWalkVelocity;

		public static PhysicsSettings Instance
		{
			get
			{
				return PhysicsSettings.instance;
			}
			// Callers that read Instance again see the replacement object and its values from that
			// read on.
			set
			{
				PhysicsSettings.instance = value;
			}
		}

		public bool GodMode
		{
			get
			{
				return this.bGodMode;
			}
			set
			{
				this.bGodMode = value;
			}
		}

		public float JumpForwardVelocity
		{
			get
			{
				return this.fJumpForwardVelocity;
			}
			set
			{
				this.fJumpForwardVelocity = value;
			}
		}

		public float WalkVelocity
		{
			get
			{
				return this.fWalkVelocity;
			}
			set
			{
				this.fWalkVelocity = value;
			}
		}

		public float JumpVelocity
		{
			get
			{
				return fJumpVelocity;
			}
			set
			{
				fJumpVelocity = value;
			}
		}

		public int ParticleBounceLimit
		{
			get
			{
				return this.iParticleBounceLimit;
			}
			set
			{
				this.iParticleBounceLimit = value;
			}
		}

		public int ParticleLifeSpan
		{
			get
			{
				return this.iParticleLifeSpan;
			}
			set
			{
				this.iParticleLifeSpan = value;
			}
		}

		public int ConsecutiveCollisionsAllowed
		{
			get
			{
				return this.iConsecutiveCollisionsAllowed;
			}
			set
			{
				this.iConsecutiveCollisionsAllowed = value;
			}
		}

		public System.Drawing.Color White
		{
			get
			{
				return this.cWhite;
			}
		}

		public System.Drawing.Color Red
		{
			get
			{
				return this.cRed;
			}
		}

		public System.Drawing.Color Green
		{
			get
			{
				return this.cGreen;
			}
		}

		public System.Drawing.Color Blue
		{
			get
			{
				return this.cBlue;
			}
		}

		public System.Drawing.Color Yellow
		{
			get
			{
				return this.cYellow;
			}
		}

		public System.Drawing.Color Gray
		{
			get
			{
				return this.cGray;
			}
		}

		public System.Drawing.Color Black
		{
			get
			{
				return this.cBlack;
			}
		}

		public Vector sv_terminalVelocity
		{
			get
			{
				return this.vecTerminalVelocity;
			}
			set
			{
				this.vecTerminalVelocity = value;
			}
		}

		/// <summary>
		/// PhysicsMerc treats a vertical speed greater than sv_gravity.j as a fall.
		/// </summary>
		public Vector sv_gravity
		{
			get
			{
				return this.vecGravity;
			}
			set
			{
				this.vecGravity = value;
			}
		}

		public Vector sv_mercGravity
		{
			get
			{
				return this.vecMercGravity;
			}
			set
			{
				this.vecMercGravity = value;
			}
		}

		private PhysicsSettings()
		{
			this.vecGravity = new Vector();
			this.vecMercGravity = new Vector();
			// Fighter gravity is 4 per update while the base gravity below is 0, so falling tests
			// against sv_gravity.j fire on any downward speed.
			this.vecMercGravity.j = 4;

			this.vecTerminalVelocity = new Vector();
			this.vecGravity.j = 0;
			// One assignment chain sets the terminal speed on all three axes to 30.
			this.vecTerminalVelocity.j = this.vecTerminalVelocity.i = this.vecTerminalVelocity.k = 30;
			this.cWhite  = System.Drawing.Color.White;
			this.cRed    = System.Drawing.Color.Red;
			this.cGreen  = System.Drawing.Color.Green;
			this.cBlue   = System.Drawing.Color.Blue;
			this.cYellow = System.Drawing.Color.Yellow;
			this.cGray   = System.Drawing.Color.Gray;
			this.cBlack  = System.Drawing.Color.Black;

			this.fWalkVelocity = 8f;
			// Jump speed comes from fighter gravity at construction: -10 * 4 = -40. Changing
			// sv_mercGravity later does not update it.
			this.fJumpVelocity = -10f * vecMercGravity.j;
			// 8 * 1.5 = 12.
			this.fJumpForwardVelocity = fWalkVelocity * 1.5f;

			// PhysicsParticle copies the bounce limit and life span when each particle is
			// constructed, so later changes affect only particles made afterwards.
			this.iConsecutiveCollisionsAllowed = 5;
			this.iParticleBounceLimit = 10;
			this.iParticleLifeSpan = 1500;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the defaults are set and the file name is
		/// not read here.
		/// </summary>
		private PhysicsSettings(string fileName) : this()
		{
		}

	}
}
