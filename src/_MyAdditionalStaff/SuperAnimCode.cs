/*
 * One named frame sequence: its comma text, parsed 1-based frame numbers, per-frame delay, loop
 * flag and play position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SuperAnimCode {
    public string Name;
    public string AnimCode;
    public List<int> AnimCodeList;
    public float DelayAnimCode;
    public bool loop;

    [HideInInspector] public int curFrameIndex;
}
