/*
 * Describes one button's state in a poll as a name plus three flags, with one subclass per device
 * so that readers such as InputTester can tell the source with a type test; the subclasses only
 * fill the four properties in their constructors.
 */
using System;

namespace Tortadex.Input.ButtonEvents {
    public class ButtonPressEvent {
        private String buttonName = String.Empty;
        private Boolean buttonPressed = false;
        private Boolean buttonDown = false;
        private Boolean buttonReleased = false;
        
        public String Name {
            get {return buttonName;}
            set {buttonName = value;}
        }
        
        public Boolean Pressed {
            get {return buttonPressed;}
            set {buttonPressed = value;}
        }
        
        public Boolean Down {
            get {return buttonDown;}
            set {buttonDown = value;}
        }
        
        public Boolean Released {
            get {return buttonReleased;}
            set {buttonReleased = value;}
        }
        
        /// <summary>
        /// Only one state word is printed, chosen in the order Pressed, Down, Released: a button
        /// named A with both Pressed and Down set prints "A Pressed", and one with no flag set
        /// prints "A " with a trailing space.
        /// </summary>
        public override String ToString() {
            String state = String.Empty;
            if (buttonPressed) {
                state = "Pressed";
            } else if (buttonDown) {
                state = "Down";
            } else if (buttonReleased) {
                state = "Released";
            }
            return buttonName + " " + state;
        }
    }
    
    public class JoystickButtonPressEvent : ButtonPressEvent {
        public JoystickButtonPressEvent(String name, Boolean pressed, Boolean down, Boolean released) {
            Name = name;
            Pressed = pressed;
            Down = down;
            Released = released;
        }
    }
    
    public class KeyboardButtonPressEvent : ButtonPressEvent {
        public KeyboardButtonPressEvent(String name, Boolean pressed, Boolean down, Boolean released) {
            Name = name;
            Pressed = pressed;
            Down = down;
            Released = released;
        }
    }
    
    public class MouseButtonPressEvent : ButtonPressEvent {
        public MouseButtonPressEvent(String name, Boolean pressed, Boolean down, Boolean released) {
            Name = name;
            Pressed = pressed;
            Down = down;
            Released = released;
        }
    }
}
