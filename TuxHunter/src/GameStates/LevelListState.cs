/*
 * Level picker menu. At construction it adds a clickable background, a hidden Snappy helper, a
 * level list and a red GO! label to the inherited UI root. Clicks and selection changes make
 * Snappy speak hints, and GO! with a level highlighted pushes a loading state for that level. The
 * menu song is set on Enter and then follows the state: it plays on Unpause, pauses on Pause and
 * stops on Exit.
 */
using System.Drawing;

using Tortadex.Graphics.Animation;
using Tortadex.Input;
using Tortadex.Logic.GameEngine;
using Tortadex.LUCIE;
using Tortadex.Resources;
using Tortadex.SoundEngine;

using TuxHunter.UI;

namespace TuxHunter.GameStates
{
    public class LevelListState : MenuState
    {
        private Snappy mSnappy;
        private LevelList mLevelList;

        public LevelListState()
        {
            Bitmap background = FramesetManager.getInstance().loadImageFromId("ui/MenuBackground.gif");
            ImageComponent bg = new ImageComponent(background);
            bg.Location = new Point(0, 0);
            bg.IsVisible = true;
            bg.Click += new ClickCallback(bg_Click);
            UserInterface.AddChild(bg);

            mSnappy = new Snappy();
            mSnappy.Location = new Point(400, 100);
            mSnappy.Size = new Size(380, 280);
            // Starts hidden; the selection handler checks IsVisible to choose its message.
            mSnappy.IsVisible = false;
            UserInterface.AddChild(mSnappy);

            mLevelList = new LevelList();
            mLevelList.Location = new Point(100, 100);
            mLevelList.IsVisible = true;
            UserInterface.AddChild(mLevelList);
            mLevelList.SelectionChanged += new SelectionChangedCallback(mLevelList_SelectionChanged);
            
            Label goButton = new Label("GO!",Color.Red,new Font(FontFamily.GenericSerif.Name,16,FontStyle.Bold));
            goButton.Location = new Point(300, 400);
            goButton.IsVisible = true;
            goButton.Click += new ClickCallback(goButton_Click);
            UserInterface.AddChild(goButton);
        }

        /// <summary>
        /// Sets the menu song, then lets MenuState switch on UI event listening.
        /// </summary>
        public override void Enter()
        {
            // Load the menu song.
            SoundEngine.Instance.SetMusicFromId("menu/Creep Walking.mp3");

            // Call the parent.
            base.Enter();
        }


        public override void Unpause()
        {
            base.Unpause();
            
            // Start playing the music.
            SoundEngine.Instance.PlayMusic();
        }

        public override void Pause()
        {
            base.Pause();
            
            // Stop playing the music.
            SoundEngine.Instance.PauseMusic();
        }

        public override void Exit()
        {
            base.Exit();

            // Stop playing the music and free the source.
            SoundEngine.Instance.StopMusic();
        }
        /// <summary>
        /// GO! handler; with nothing highlighted, only a hint is shown and no state is pushed.
        /// </summary>
        private void goButton_Click(AbstractComponent sender)
        {
            if (mLevelList.HighlightedComponent == null)
            {
                mSnappy.Say("Ummm... You might want to pick a level\n" +
                                    "from the list before clicking that.");
                return;
            }
            

            // The highlighted entry must be a Label, because its Text is used as the level id; any
            // other component makes the cast throw.
            GameEngine.Instance.PushState(new LevelLoadingState(((Label)mLevelList.HighlightedComponent).Text));
            
        }              

        /// <summary>
        /// Any click on the background makes Snappy prompt the user to pick a level from the list.
        /// </summary>
        private void bg_Click(AbstractComponent sender)
        {
            mSnappy.Say("Looks like you are\r\n" +
                            "trying to start a\r\n"+
                            "game! LOL You might\r\n"+
                            "want to, ya know,\r\n"+
                            "click on one of the\r\n"+
                            "the levels in the list.\r\n" +
                            "       ;)");
        }

        private void mLevelList_SelectionChanged(LevelList sender)
        {
            // A visible Snappy gives a reward message, while a hidden one gives instructions to
            // press GO!
            if (mSnappy.IsVisible)
            {
                mSnappy.Say("There ya go! You've selected a level! Here,\r\n" +
                            "have a cookie. No, no, don't be shy, you\r\n" +
                            "deserve it. :)");
            }
            else
            {
                mSnappy.Say("Looks like you selected a level!\r\n" +
                            "Now click the big red GO! button to\r\n" +
                            "start playing the game!");
            }
        }

        
    }
}
