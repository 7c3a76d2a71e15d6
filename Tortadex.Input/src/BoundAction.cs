/*
 * Pairs an input name, fixed at construction, with an action string that can be replaced;
 * InputEngine keeps lists of these and finds entries by name.
 */
using System;

namespace Tortadex.Input {    
    public class BoundAction {
        private String keyname = null;
        private String action = null;
        
        public BoundAction(String name, String boundAction) {
            this.keyname = name;
            this.action = boundAction;
        }
        
        public String gs_keyname {
            get {return keyname;}
        }
        
        public String gs_action {
            get {return action;}
            set {action = value;}
        }
    }
}
