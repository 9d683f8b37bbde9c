/*
 * Relays zone section events to subscribers once a game world reference has been set with
 * Ref_GameWorld. Because this is a struct, each copy has its own subscribers and reference, so
 * subscribing and announcing must go through the same stored instance.
 */
using IxvaVo;
using System;
using UnityEngine;

public struct GameWorldEventSystem
{
    public event Action<ZoneSectionTriggerEvent> ZonesEventAnnouncements;

    private GameWorld thisGameworld;

    public void Ref_GameWorld(GameWorld gameWorld) { thisGameworld = gameWorld; }
    public void Announce_Local_GameWorld_ZonesEvent(ZoneSectionTriggerEvent eventdata)
    {
        if (thisGameworld == null) { Debug.Log("Zone event can not be broadcast because -> GamwWorld Reference Not Found."); return; }
        // With no subscribers the event is null, so the announcement is silently dropped.
        if (ZonesEventAnnouncements != null) { ZonesEventAnnouncements(eventdata); }
    }
}
