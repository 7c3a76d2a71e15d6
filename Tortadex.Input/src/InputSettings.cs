/*
 * Holds the tuning values InputEngine reads on every poll pass: the most events kept in each
 * device queue and the sleep between passes in milliseconds.
 */
using System;

namespace Tortadex.Input {
    public class InputSettings {
        private static InputSettings instance = new InputSettings();
        private int maxKeyboardEvents;
        private int maxMouseEvents;
        private int maxJoystickEvents;
        private int loopIntervalTime;
        
        public static InputSettings Instance {
            get {return instance;}
            // Replacing the instance reaches only code that reads Instance afterwards; InputEngine
            // keeps the object it read when it was built.
            set {instance = value;}
        }
        
        public int MaxKeyboardEvents {
            get {return maxKeyboardEvents;}
            set {maxKeyboardEvents = value;}
        }
        
        public int MaxMouseEvents {
            get {return maxMouseEvents;}
            set {maxMouseEvents = value;}
        }
        
        public int MaxJoystickEvents {
            get {return maxJoystickEvents;}
            set {maxJoystickEvents = value;}
        }
        
        public int LoopIntervalTime {
            get {return loopIntervalTime;}
            set {loopIntervalTime = value;}
        }
        
        private InputSettings() {
            maxKeyboardEvents = 100000;
            maxMouseEvents = 100000;
            maxJoystickEvents = 100000;
            // Integer division gives 25 ms, so at most 40 passes a second, and fewer when a pass
            // itself takes time.
            loopIntervalTime = 1000 / 40; // 40 fps
        }

        private InputSettings(String fileName) : this() {
        }
    }
}
