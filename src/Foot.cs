using System;

[Serializable]
public struct Foot { }
