// Stand-in for the game's Android expansion-file (OBB) service. There is no expansion file: streaming assets are read
// from the local StreamingAssets folder, so loading is done at once.
using UnityEngine;

public class MelvatoOBB_GlobalDefines
{
    static MelvatoOBB_GlobalDefines instance;
    public static MelvatoOBB_GlobalDefines Instance { get { return instance ?? (instance = new MelvatoOBB_GlobalDefines()); } }

    public bool USE_INTERNAL_STREAMING_ASSETS = true;
}

public class MelvatoOBB
{
    static MelvatoOBB instance;
    public static MelvatoOBB Instance { get { return instance ?? (instance = new MelvatoOBB()); } }

    readonly System.Collections.Generic.Dictionary<string, AssetBundle> loaded = new System.Collections.Generic.Dictionary<string, AssetBundle>();

    public bool isLoadStreamingAssetDone() { return true; }

    public string GetOBBPath(string file, string kind) { return "file://" + Application.streamingAssetsPath + "/" + file; }

    public void clearStreamingAssets() { loaded.Clear(); }

    public void loadStreamingAsset(string name, string kind)
    {
        loaded[name] = new AssetBundle { mainAsset = Resources.Load("Audio/Movie/" + name, typeof(AudioClip)) };
    }

    public AssetBundle getReffStreamingAsset(string name)
    {
        AssetBundle bundle;
        return loaded.TryGetValue(name, out bundle) ? bundle : null;
    }
}
