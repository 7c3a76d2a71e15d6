namespace TuxHunter
{
    /// <summary>
    ///Global game settings for the TuxHunter game
    /// </summary>
    public class TuxHunterSettings
    {
        /// <summary>
        /// Created once at type load, so every caller shares the same settings.
        /// </summary>
        private static TuxHunterSettings mgInstance = new TuxHunterSettings();
        

        /// <summary>
        /// Singleton instance of the game's settings
        /// </summary>
        public static TuxHunterSettings Instance
        {
            get { return mgInstance; }
        }

        /// <summary>
        /// Snappy is shown unless the setting is turned off.
        /// </summary>
        private bool mShowSnappy = true;

        /// <summary>
        /// Whether or not to show the Snappy components.
        /// </summary>
        public bool ShowSnappy
        {
            get { return mShowSnappy; }
            set { mShowSnappy = value; }
        }
    }
}
