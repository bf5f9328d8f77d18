using System;
using UnityEngine;

/// <summary>
/// One clip of SoundManager and the type it is played by.
/// </summary>
[Serializable]
public class Sound
{
    public SoundType type;
    public AudioClip clip;
}
