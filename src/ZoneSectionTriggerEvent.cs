/*
 * Serializable payload describing a zone section event: the entity ID, event name and type, and
 * the zone and section numbers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using IxvaVo;

[System.Serializable]
public class ZoneSectionTriggerEvent
{
    public string entity_id;
    public string event_name;
    public string event_type;
    public float zoneNumber;
    public float sectionNumber;
}
