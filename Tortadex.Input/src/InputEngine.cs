/*
 * Gathers input from the keyboard, the mouse and the first attached game controller through
 * DirectInput and turns it into per-device event queues. Initialize creates and acquires the
 * devices. StartListening then runs a background loop that, under queueLock, hands each device's
 * current state to QueueEventSorter, stores the queue it returns and trims each queue to the limit
 * from InputSettings. Consumers drain a queue through its property, which copies and empties it
 * under the same lock. Separately, three lists map a key or button name to an action string, and
 * the get…Action methods read a device's live state to look up the action of whatever is held now.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using Microsoft.DirectX.DirectInput;
using Tortadex.Input.ButtonEvents;
using Tortadex.Input.MovementEvents;

namespace Tortadex.Input {
    public class InputEngine {

        /// <summary>
        /// Read once when the engine is built, so a new InputSettings.Instance assigned later does
        /// not reach this field; changes to this object's properties take effect on the next poll
        /// pass.
        /// </summary>
        private InputSettings settings = InputSettings.Instance;
        
        private Control owner = null;
        
        private Device keyboard = null;
        private Device mouse = null;
        /// <summary>
        /// Only the first attached game controller is used; it stays null when none is attached,
        /// and every joystick path then does nothing or returns null.
        /// </summary>
        private Device joystick = null;
        
        // stores motion and button-press event information
        //
        private ArrayList keyboardEventQueue = new ArrayList();
        private ArrayList mouseEventQueue = new ArrayList();
        private ArrayList joystickEventQueue = new ArrayList();
        // Held by one poll pass and by each getter's clone-and-clear, so a reader gets every event once.
        private object queueLock = new object();
        
        
        // events bound to an action
        //
        private ArrayList boundKeys = new ArrayList();
        private ArrayList boundMouseButtons = new ArrayList();
        private ArrayList boundJoystickButtons = new ArrayList();
        
        /// <summary>
        /// Each Add call gets the current queue and returns the queue to keep, which replaces the
        /// field, so the queue fields may point at a different list after every pass.
        /// </summary>
        private QueueEventSorter sorter = new QueueEventSorter();
            
            
        public static InputEngine Instance {
            get {return instance;}
        }
        
        /// <summary>
        /// Created when the type is first used; the private constructor makes it the only engine,
        /// so every caller shares the same devices, queues and bindings.
        /// </summary>
        private static InputEngine instance = new InputEngine();
        
        private InputEngine() {
            boundKeys = new ArrayList();
            boundMouseButtons = new ArrayList();
            boundJoystickButtons = new ArrayList();
        }
        
        
        // Initializing the input devices
        //
        public void Initialize(Control owner) {
            // Devices are created before they are configured, since ConfigureDevices sets ranges
            // on and acquires whatever InitDevices left in the fields.
            this.owner = owner;
            InitDevices();
            ConfigureDevices();
        }
                                               
        
        // Device Configuration Methods
        //
        private void InitDevices() {
            keyboard = new Device(SystemGuid.Keyboard);
            if (keyboard == null) {
                Console.WriteLine(" -- No keyboard found.");
            }
            
            mouse = new Device(SystemGuid.Mouse);
            if (mouse == null) {
                Console.WriteLine(" -- No mouse found.");
            }
            
            // AttachedOnly limits the list to connected game controllers; the loop takes the first
            // one and stops, so with none attached joystick stays null.
            DeviceList deviceList = Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly);
            foreach (DeviceInstance deviceInstance in deviceList) {
                joystick = new Device(deviceInstance.InstanceGuid);
                break; // all that the loop did was get us the first one - our main one, we're done now
            }
            if (joystick == null) {
                Console.WriteLine(" -- No joystick found.");
            }
        }
        
        private void ConfigureDevices() {
            if (keyboard != null) {
                keyboard.Acquire();
            }
            
            if (mouse != null) {
                mouse.Acquire();
            }
            
            if (joystick != null) {
                foreach(DeviceObjectInstance deviceObjectInstance in joystick.Objects) {
                    // Every axis is scaled to -5000..5000, so a centred stick reads near 0 and
                    // full deflection reads about ±5000; these are the X, Y and Z values later
                    // passed to the sorter.
                    if((deviceObjectInstance.ObjectId & (int) DeviceObjectTypeFlags.Axis) != 0) {
                        joystick.Properties.SetRange(ParameterHow.ById, deviceObjectInstance.ObjectId, new InputRange(-5000, 5000));
                    }
                }
                joystick.Acquire();
            }
        }
                
        
        // Getting events that have occured
        //
        public ArrayList KeyboardEventQueue {
            get {
                lock (queueLock) {
                    // The caller owns the returned copy and the engine's list is left empty, so
                    // reading twice in a row gives an empty list the second time, and two
                    // consumers split the events between them.
                    ArrayList oldQueue = (ArrayList)keyboardEventQueue.Clone();
                    keyboardEventQueue.Clear();
                    return oldQueue;
                }
            }
        }
        
        public ArrayList MouseEventQueue {
            get {
                lock (queueLock) {
                    ArrayList oldQueue = (ArrayList)mouseEventQueue.Clone();
                    mouseEventQueue.Clear();
                    return oldQueue;
                }
            }
        }
        
        public ArrayList JoystickEventQueue {
            get {
                lock (queueLock) {
                    ArrayList oldQueue = (ArrayList)joystickEventQueue.Clone();
                    joystickEventQueue.Clear();
                    return oldQueue;
                }
            }
        }
        
                
        // Updates the devices
        //
        private void UpdateDevices() {
            // Called only from LoopAndListen inside queueLock, so the three updates and the
            // trimming below form one step as seen by the queue getters.
            UpdateKeyboard();
            UpdateMouse();
            UpdateJoystick();
            
            // limit size of events to save memory            
            int maxSize = settings.MaxKeyboardEvents;
            if (keyboardEventQueue.Count >= maxSize) {
                // RemoveRange keeps the first maxSize entries and drops the newest: with a limit
                // of 100000 and 100003 queued, the 3 entries from index 100000 on are removed; at
                // exactly the limit, 0 are removed.
                keyboardEventQueue.RemoveRange(maxSize, keyboardEventQueue.Count - maxSize);
            }
            
            maxSize = settings.MaxMouseEvents;
            if (mouseEventQueue.Count >= maxSize) {
                mouseEventQueue.RemoveRange(maxSize, mouseEventQueue.Count - maxSize);
            }
                        
            maxSize = settings.MaxJoystickEvents;
            if (joystickEventQueue.Count >= maxSize) {
                joystickEventQueue.RemoveRange(maxSize, joystickEventQueue.Count - maxSize);
            }
        }
        
        /// <summary>
        /// A device that is not acquired (the window lost the focus) leaves its queue unchanged for
        /// this pass instead of stopping the loop, and is acquired again for the next pass.
        /// </summary>
        private void UpdateKeyboard() {
            if (keyboard != null) {
                try {
                    keyboardEventQueue = sorter.AddKeyboardEvents(keyboardEventQueue, keyboard.GetPressedKeys());
                } catch (NotAcquiredException) {
                    keyboard.Acquire();
                }
            }
        }
        
        private void UpdateMouse() {
            if (mouse != null) {
                try {
                    MouseState state = mouse.CurrentMouseState;
                    // Movement and buttons are both taken from the one state read above, so they
                    // describe the same moment.
                    mouseEventQueue = sorter.AddMouseMovementEvent(mouseEventQueue, state.X, state.Y, state.Z);
                    mouseEventQueue = sorter.AddMouseEvents(mouseEventQueue, state.GetMouseButtons());
                } catch (NotAcquiredException) {
                    mouse.Acquire();
                }
            }
        }
        
        private void UpdateJoystick() {
            if (joystick != null) {
                try {
                    JoystickState state = joystick.CurrentJoystickState;
                    // X, Y and Z here fall within the ±5000 range set in ConfigureDevices.
                    joystickEventQueue = sorter.AddJoystickMovementEvent(joystickEventQueue, state.X, state.Y, state.Z);
                    joystickEventQueue = sorter.AddJoystickEvents(joystickEventQueue, state.GetButtons());
                } catch (NotAcquiredException) {
                    joystick.Acquire();
                }
            }
        }
        
        

        // Bind Keys
        //
        public void bindKey(String name, String action) {
            makeBinding(name, action, boundKeys);
        }
        
        public void bindMouseButton(String name, String action) {
            makeBinding(name, action, boundMouseButtons);
        }
        
        public void bindJoystickButton(String name, String action) {
            makeBinding(name, action, boundJoystickButtons);
        }
        
        /// <summary>
        /// Names are compared with String ==, an ordinal case-sensitive match, so "A" and "a" are
        /// separate bindings. A found name gets the new action, or is removed when action is null.
        /// An unknown name is added only when action is not null, so each name appears at most once
        /// per list.
        /// </summary>
        private void makeBinding(String name, String action, ArrayList bindingList) {
            foreach (BoundAction bound in bindingList) {
                if (bound.gs_keyname == name) {
                    if (action != null) {
                        bound.gs_action = action;
                    } else {
                        bindingList.Remove(bound);
                    }
                    
                    // Returning right after Remove keeps the foreach from moving on over a list it
                    // has just changed, which would throw.
                    return;
                }
            }
    
            if (action != null) {
                bindingList.Add(new BoundAction(name, action));
            }
        }
        
        
        // Query Bound Actions
        //        
        public String getKeyAction(String name) {
            return getAction(name, boundKeys);
        }
        
        /// <summary>
        /// Reads the keyboard directly rather than the queue, and looks up only the first key
        /// GetPressedKeys returns, by its Key enum name; with two keys held and only the second
        /// bound, the result is null.
        /// </summary>
        public String getKeyAction() {
            if (keyboard == null) {
                return null;
            }
            Key[] keys = keyboard.GetPressedKeys();
            if (keys.Length < 1) {
                return null;
            }
            
            return getKeyAction(keys[0].ToString());
        }
        
        public String getMouseButtonAction(String name) {
            return getAction(name, boundMouseButtons);
        }
        
        /// <summary>
        /// Mouse buttons are named by their index, as joystick buttons are, so a binding named "0"
        /// matches the first button when it is down.
        /// </summary>
        public String getMouseButtonAction() {
            if (mouse == null) {
                return null;
            }
            MouseState state = mouse.CurrentMouseState;
            byte[] buttons = state.GetMouseButtons();
            if (buttons.Length < 1) {
                return null;
            }
            
            // Only the lowest-numbered button that is down is looked up: with buttons 0 and 2 down
            // and only "2" bound, the result is null.
            for (int i = 0; i < buttons.Length; i++) {
                if (buttons[i] != 0) {
                    return getMouseButtonAction(i.ToString());
                }
            }
            
            return null;
        }
        
        public String getJoystickButtonAction(String name) {
            return getAction(name, boundJoystickButtons);
        }
        
        public String getJoystickButtonAction() {
            if (joystick == null) {
                return null;
            }
            JoystickState state = joystick.CurrentJoystickState;
            byte[] buttons = state.GetButtons();
            if (buttons.Length < 1) {
                return null;
            }
            
            // cycle through buttons looking for pressed ones
            for (int i = 0; i < buttons.Length; i++) {
                // DirectInput sets the high bit of a button's byte while it is down, so any
                // non-zero byte counts as down.
                if (buttons[i] != 0) {
                    return getJoystickButtonAction(i.ToString());
                }
            }
            
            return null;
        }

        /// <summary>
        /// Devices are asked in the order joystick, mouse, keyboard, and the first non-null action
        /// wins; a held joystick button with no binding does not block a bound mouse button, since
        /// only a null result falls through.
        /// </summary>
        public String getCurrentButtonAction() {
            String action = null;
            
            action = getJoystickButtonAction();
            if (action != null) {
                return action;
            }
            
            action = getMouseButtonAction();
            if (action != null) {
                return action;
            }
            
            action = getKeyAction();
            if (action != null) {
                return action;
            }
            return null;
        }
        
        /// <summary>
        /// Linear search by exact name; an unbound name gives null, the same result the callers
        /// above return when nothing is held.
        /// </summary>
        private String getAction(String name, ArrayList bindingList) {
            foreach (BoundAction binding in bindingList) {
                if (binding.gs_keyname == name) {
                    return binding.gs_action;
                }
            }
            
            return null;
        }
        
        
        // Gets device input for a certain maximum time interval and accumulates it
        //
        private Thread listenLoopThread = null;
        
        /// <summary>
        /// A second call does nothing while a thread is already held. The thread runs in the
        /// background, so a program that closes without StopListening still ends.
        /// </summary>
        public void StartListening() {
            if (listenLoopThread == null) {
                listenLoopThread = new Thread(new ThreadStart(LoopAndListen));
                listenLoopThread.IsBackground = true;
                listenLoopThread.Start();
            }
        }

        // Stops device listening
        //
        public void StopListening() {
            // Abort ends the loop even while it sleeps, and the lock statement releases queueLock
            // as the thread unwinds. Clearing the field lets StartListening start a fresh thread.
            if (listenLoopThread != null) {
                listenLoopThread.Abort();
                listenLoopThread = null;
            }
        }

        // This method continuously loops while gathering device input
        //
        private void LoopAndListen() {
            while (true) {
                // The lock covers only the update and not the sleep, so the queue getters can
                // drain between passes.
                lock (queueLock) {
                    UpdateDevices();
                }
                // With the default 25 ms interval, a pass runs about 40 times a second.
                Thread.Sleep(settings.LoopIntervalTime);
            }
        }
    }
}
