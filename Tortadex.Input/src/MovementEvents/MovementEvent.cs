/*
 * Carries three signed axis values from one poll of the mouse or game controller; the two
 * subclasses only tag the source and set all three values in their constructor.
 */
using System;

namespace Tortadex.Input.MovementEvents {
    public class MovementEvent {
        private Int32 deltaX = 0;
        private Int32 deltaY = 0;
        private Int32 deltaZ = 0;
                
        public Int32 DX {
            get {return deltaX;}
            set {deltaX = value;}
        }
        
        public Int32 DY {
            get {return deltaY;}
            set {deltaY = value;}
        }
        
        public Int32 DZ {
            get {return deltaZ;}
            set {deltaZ = value;}
        }

        public override String ToString() {
            // Prints, for example, "DX=3, DY=-2, DZ=0"; InputTester shows this text when it
            // appends an event to its displays.
            return "DX=" + deltaX + ", DY=" + deltaY + ", DZ=" + deltaZ;
        }
    }
    
    public class JoystickMovementEvent : MovementEvent {
        public JoystickMovementEvent(Int32 dx, Int32 dy, Int32 dz) {
            DX = dx;
            DY = dy;
            DZ = dz;
        }
    }
    
    public class MouseMovementEvent : MovementEvent {
        public MouseMovementEvent(Int32 dx, Int32 dy, Int32 dz) {
            DX = dx;
            DY = dy;
            DZ = dz;
        }
    }
}
