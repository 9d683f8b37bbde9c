using System;
using MelvoLor.Utility;

[Serializable]
public struct User_Status_Constructor_Class {
    //loss for local network entity !!!
    [ReadOnly_Utility]
    public bool isSpawning; // spawn user body and soul
    [ReadOnly_Utility]
    public bool is_INPARTY;
    [ReadOnly_Utility]
    public bool is_WATCHING_CUT_SCENE;
    public Combat_Status_Constructor_Class Combat_Status;
}
