// Stand-in for the Mobile Movie Texture plug-in (Defiant Development): there is no decoder, so a movie that is
// played ends after `frames` frames (one, unless a test holds it longer) and raises onFinished; stopping a movie
// that plays ends it the same way.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
    public delegate void OnFinished(MobileMovieTexture sender);

    internal static int frames = 1;

    public event OnFinished onFinished;
    public string Path { get; set; } = "";
    int playing = -1;

    public bool isPlaying { get { return playing >= 0; } }

    public void Play() { playing = frames; }

    public void Stop()
    {
        if (playing < 0) return;
        playing = -1;
        if (onFinished != null) onFinished(this);
    }

    void Update()
    {
        if (playing >= 0 && --playing <= 0) Stop();
    }
}
