// Stand-in for the Standard Assets image effects (Blur, Vignetting): camera components whose
// settings are kept; no picture is drawn.
using UnityEngine;

public class Blur : MonoBehaviour { public float blurSize = 0; }
public class Vignetting : MonoBehaviour { }
