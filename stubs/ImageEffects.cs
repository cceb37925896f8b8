// Plain stand-ins for the Fisheye and ScreenOverlay image effects of Unity's standard assets: they
// render nothing, and keep their values and their enabled state for the scripts that drive them.
using UnityEngine;

public class Fisheye : MonoBehaviour { public float strengthY; }

public class ScreenOverlay : MonoBehaviour { public float intensity; }
