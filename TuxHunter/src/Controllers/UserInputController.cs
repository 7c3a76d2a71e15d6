/*
 * Turns buffered keyboard, mouse and joystick events into actions on the controlled player and,
 * while a GameplayState is current, on the stage view. Each update gathers all three queues and
 * skips anything that isn't a ButtonPressEvent. It hands each button name, with its pressed, down
 * and released flags, to ProcessButton, which maps the name through a shared table to a numbered
 * action.
 */
using System.Collections;
using System.Drawing;

using Tortadex.Logic.Controllers;
using Tortadex.Input.ButtonEvents;
using Tortadex.Input;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic;

using Tortadex.Logic.Physics;
using TuxHunter.GameStates;

namespace TuxHunter.Controllers
{
    /// <summary>
    /// A controller to update the object according to the user input.
    /// </summary>
    public class UserInputController : IController
    {
        public void UpdateObject(PhysicsObject obj)
        {
            IList list = ReadInput();

            // A hard cast: obj must be a PhysicsPlayer or this throws.
            PhysicsPlayer player = ((Tortadex.Logic.Physics.PhysicsPlayer)(obj));

            foreach (object o in list)
            {
                if (o is ButtonPressEvent)
                {
                    ButtonPressEvent e = o as ButtonPressEvent;
                    ProcessButton(e.Name,e.Pressed,e.Down,e.Released, player);
                }
            }
        }

        private IList ReadInput()
        {
            // Builds a new list on each call with keyboard events first, then mouse, then
            // joystick, so keys are handled first within an update.
            ArrayList list = new ArrayList();
            list.AddRange(InputEngine.Instance.KeyboardEventQueue);
            list.AddRange(InputEngine.Instance.MouseEventQueue);
            list.AddRange(InputEngine.Instance.JoystickEventQueue);
            return list;
        }


        /// <summary>
        /// Static, so every instance shares one name-to-action table, built on the first button
        /// processed.
        /// </summary>
        private static System.Collections.Hashtable buttonListener = null;

        private void ProcessButton(string action, bool pressed, bool down, bool released, PhysicsPlayer player)
        {
            //This is NOT THREAD SAFE!
            if (buttonListener == null)
            {
                // The numbers are the switch cases below; Space and Button:0 both lead to the jump
                // action.
                buttonListener = new Hashtable(24,0.5f);
                buttonListener.Add("LeftControl", 0);
                buttonListener.Add("LeftArrow", 1);
                buttonListener.Add("Right", 2);
                buttonListener.Add("Space", 3);
                buttonListener.Add("Button:0", 4);
                buttonListener.Add("NumPad7", 6);
                buttonListener.Add("NumPad9", 7);
                buttonListener.Add("NumPad8", 8);
                buttonListener.Add("NumPad2", 9);
                buttonListener.Add("NumPad4", 10);
                buttonListener.Add("NumPad6", 11);
                buttonListener.Add("Escape", 5);
            }

            if (action == null)
            {
                return;
            }

            // Fetched before the name lookup, so any non-null name throws if the current state
            // isn't a GameplayState.
            Stage level = ((GameplayState)GameEngine.Instance.CurrentState).Level.CurrStage;
            // Hashtable returns null for a name it doesn't hold, which ends processing below.
            object buttonIndex = buttonListener[action];
            if (buttonIndex == null)
            {
                return;
            }
            switch ((int)buttonIndex)
            {
                case 0:
                    if (pressed && player is PhysicsMerc)
                        ((PhysicsMerc)player).whip();
                    break;
                case 1:
                    // Releasing left stops the player unless it is now walking right, so moving
                    // from left to the other key keeps the new walk; any event without the
                    // released flag walks left.
                    if (released)
                    {
                        if (player.ActionState != ActorState.PLAYER_WALK_RIGHT)
                        {
                            player.walkStop();
                        }
                    }
                    else
                    {
                        player.walkLeft();
                    }
                    break;
                case 2:
                    if (released)
                    {
                        if (player.ActionState != ActorState.PLAYER_WALK_LEFT)
                        {
                            player.walkStop();
                        }
                    }
                    else
                    {
                        player.walkRight();
                    }
                    break;
                case 3:
                case 4:
                    if (pressed)
                        player.jump();
                    break;
                case 5:
                    // Acts on release only, popping the current state off the engine's stack.
                    if (released)
                    {
                        GameEngine.Instance.PopState();
                    }
                    break;
                case 6:
                    // The zoom keys check no flags, so every event for the key scales the zoom;
                    // from 1.0, one event gives about 0.980 or 1.020.
                    level.ZoomFactor /= 1.02f;
                    break;
                case 7:
                    level.ZoomFactor *= 1.02f;
                    break;
                case 8:
                    // Pans by 10 units per event: the centre is copied out, shifted, and assigned
                    // back through ViewCenter.
                    Tortadex.Logic.Physics.Point center = level.ViewCenter;
                    center.y -= 10f;
                    level.ViewCenter = center;
                    break;
                case 9:
                    center = level.ViewCenter;
                    center.y += 10f;
                    level.ViewCenter = center;
                    break;
                case 10:
                    center = level.ViewCenter;
                    center.x -= 10f;
                    level.ViewCenter = center;
                    break;
                case 11:
                    center = level.ViewCenter;
                    center.x += 10f;
                    level.ViewCenter = center;
                    break;
            }
        }
    }
}
