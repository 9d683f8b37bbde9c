/*
 * Serializable record pairing a version string with its list of patch entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameUpdate
{
    public string Version;
    public List<string> Patches;
}
