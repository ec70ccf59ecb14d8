// Stand-in for the ex2D 1.x plug-in (exDev): sprites that keep their colour and a sprite animation that keeps its
// clips and the frame set on it. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class exPlane : MonoBehaviour { }

public class exSpriteBase : exPlane
{
    Color tint = Color.white;
    public Color color { get { return tint; } set { tint = value; } }
}

public class exSprite : exSpriteBase { }

public class exPixelPerfectCamera : MonoBehaviour { }

public class exSpriteAnimClip : ScriptableObject
{
    public class FrameInfo { }

    public List<FrameInfo> frameInfos = new List<FrameInfo>();
}

public class exSpriteAnimation : MonoBehaviour
{
    public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
    internal string clip = "";
    internal int frame;

    public void SetFrame(string name, int index) { clip = name; frame = index; }
}
