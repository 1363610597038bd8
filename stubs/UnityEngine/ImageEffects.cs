// Stand-in for the Standard Assets image effects (Blur, Vignetting): camera components whose
// settings are kept; no picture is drawn.
using UnityEngine;

public class Blur : MonoBehaviour { public float blurSize = 0; public int iterations = 1; }
public class Vignetting : MonoBehaviour { public float intensity = 0.375f, blur = 0.1f; }
