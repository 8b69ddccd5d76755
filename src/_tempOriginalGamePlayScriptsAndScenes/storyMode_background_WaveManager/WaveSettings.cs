/*
 * Serializable data that names a wave and lists its sub-wave settings.
 */
using UnityEngine;

[System.Serializable]
public class WaveSettings
{
    public string waveName;
    
    public SubWaveSettings[] allSubWaves;
}
