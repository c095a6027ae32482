// Stand-in for tk2dCamera and tk2dCameraResolutionOverride (2D Toolkit): the camera's resolution override and its scale mode.
using UnityEngine;

[System.Serializable]
public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode { None, FitWidth, FitHeight, FitVisible, StretchToFit, ClosestMultipleOfTwo, PixelPerfect, Fill }

    public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}

public class tk2dCamera : MonoBehaviour
{
    // The screen has one fixed size here, so one override applies.
    tk2dCameraResolutionOverride currentOverride = new tk2dCameraResolutionOverride();

    public tk2dCameraResolutionOverride CurrentResolutionOverride { get { return currentOverride; } }
}
