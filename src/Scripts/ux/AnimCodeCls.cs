/*
 * Plain data holders, each with a name, a code string, an int list, a delay and a loop flag, plus
 * counters hidden from the inspector. The serializable class starts nowIdx at -1; the other starts
 * it at 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimCodeCls
{
    public string name;
    public string animCode;
    public List<int> animCodeExecute;
    public float delay;
    public bool loop;

    [HideInInspector]
    public int nowIdx = -1,
               nowFrame;
}

public class DefaultAnimCodeCls
{
    public string name;
    public string animCode;
    public List<int> animCodeExecute;
    public float delay;
    public bool loop;

    [HideInInspector]
    public int nowIdx,
               nowFrame;
}
