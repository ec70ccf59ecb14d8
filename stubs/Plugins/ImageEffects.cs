// Stand-in for the camera image effects: Colorful's CC_* effects and Unity (Pro) Standard Assets' BlurEffect,
// DepthOfFieldScatter and Vignetting. They keep their settings; nothing is rendered.
using UnityEngine;

public class CC_Base : MonoBehaviour { }

public class CC_DoubleVision : CC_Base
{
    public Vector2 displace;
}

public class PostEffectsBase : MonoBehaviour { }

public class DepthOfFieldScatter : PostEffectsBase { }

public class Vignetting : PostEffectsBase
{
    public float intensity;
}

public class BlurEffect : MonoBehaviour
{
    public int iterations;
    public float blurSpread;
}
