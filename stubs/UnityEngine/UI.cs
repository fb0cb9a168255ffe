// Stand-in for the Unity engine, not Unity's own code: the UI parts the scripts use. Positions of UI
// objects are screen pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = "";
        public Color color = Color.black;
    }

    public struct ColorBlock {
        public Color normalColor;
    }

    public class Button : Behaviour {
        public bool interactable = true;
        public ColorBlock colors;
        public ButtonClickedEvent onClick = new ButtonClickedEvent ();

        public class ButtonClickedEvent {
            List<Action> listeners = new List<Action> ();

            public void AddListener (Action call) {
                listeners.Add (call);
            }

            public void Invoke () {
                foreach (Action call in listeners) {
                    call ();
                }
            }
        }
    }

    public class Toggle : Behaviour {
        public bool isOn;
    }
}
