using System.Xml.Serialization;

namespace Tortadex.Logic
{    
    /// <summary>
    /// Contains stages, persisted to XML
    /// </summary>
    public class Level
    {
        private Stage[] stages = null;
        private int iCurrStageIndex = 0;

        /// <summary>
        /// Level Default Constructor
        /// </summary>
        public Level()
        {
			// The array has a fixed size from settings, and the slots start null until stages are
			// assigned.
			Stages = new Stage[GameEngine.GameSettings.Instance.sv_maxStages]; 
        }

        /// <summary>
        /// Returns and array of stages in this level.
        /// </summary>
        public Stage[] Stages
        {
            get { return this.stages; }
            set { this.stages = value; }
        }

        /// <summary>
        /// Returns the actual, current stage that tbe player
        /// manipulates within the game engine.
        /// </summary>
        [XmlIgnore] public Stage CurrStage
        {
            // No bounds or null check is done here; an unfilled slot returns null.
            get { return this.stages[this.iCurrStageIndex]; }
            set
            {
                for (int i = 0; i < this.stages.Length; i++)
                {
                    // The search calls Equals on value, so a null value throws. A stage not in the
                    // array leaves the index unchanged.
                    if (value.Equals(this.stages[i]))
                    {
                        this.CurrentStageIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the current stage's index
        /// </summary>
        public int CurrentStageIndex
        {
            get { return this.iCurrStageIndex; }
            set { this.iCurrStageIndex = value; }
        }
    }
}
