// Stand-in for the Mobile Movie Texture plug-in (Defiant Development): there is no decoder, so a movie that is
// played ends on the next frame and raises onFinished.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
    public delegate void OnFinished(MobileMovieTexture sender);

    public event OnFinished onFinished;
    public string Path { get; set; } = "";
    int playing = -1;

    public bool isPlaying { get { return playing >= 0; } }

    public void Play() { playing = 1; }
    public void Stop() { playing = -1; }

    void Update()
    {
        if (playing < 0 || --playing > 0) return;
        playing = -1;
        if (onFinished != null) onFinished(this);
    }
}
