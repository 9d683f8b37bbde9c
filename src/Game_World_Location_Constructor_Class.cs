/*
 * Holds two ENTITY_LOCATION values, one for the body and one for the soul.
 */
using System;
using IxvaVo;

[Serializable]
public struct Game_World_Location_Constructor_Class {
    
    public ENTITY_LOCATION BODY_LOCATION;
    public ENTITY_LOCATION SOUL_LOCATION;
    
}
