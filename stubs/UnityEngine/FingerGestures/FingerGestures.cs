// Stand-in for FingerGestures (global namespace): the gesture and finger event classes the game receives by message
// (the player's tap/swipe/hover/up commands send them), and the detector/recognizer/raycaster components, which only
// hold enabled. Not FingerGestures' code; written from the game's callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class Gesture
{
    public GameObject Selection;
}
public class TapGesture : Gesture { }
public class SwipeGesture : Gesture { }

public enum FingerHoverPhase { None, Enter, Exit }
public class FingerEvent
{
    public GameObject Selection;
}
public class FingerUpEvent : FingerEvent { }
public class FingerHoverEvent : FingerEvent
{
    public FingerHoverPhase Phase;
}

public class FingerHoverDetector : MonoBehaviour { }
public class FingerUpDetector : MonoBehaviour { }
public class TapRecognizer : MonoBehaviour { }
public class ScreenRaycaster : MonoBehaviour { }
