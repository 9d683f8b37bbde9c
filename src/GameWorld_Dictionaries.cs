/*
 * Asset that holds a game world's book, current update version, update records, entity lookups by
 * ID and saved entity identity data. Dictionary fields are not saved by Unity's own serializer, so
 * they exist only at runtime unless filled by other code. Only the version string and the saved
 * identity list persist in the asset.
 */
using IxvaVo;
using IxvaVo.GameContent;
using System.Collections.Generic;
using UnityEngine;
using MelvoLor.Utility;

[CreateAssetMenu(fileName = "GameWorldDataBase", menuName = "Template/GameWorldDataBaseTemplate")]
public class GameWorld_Dictionaries : ScriptableObject
{
    public GameBook NeverRage_Game_Book;

    [ReadOnly_Utility]
    public string Current_Update_Version = "0.0.0";
    
    public Dictionary<string, GameUpdate> gameUpdates = new Dictionary<string, GameUpdate>();
    
    public Dictionary<string, Entity> GameWorld_UsersEntities_Dictionary = new Dictionary<string, Entity>();
    /// <summary>
    /// Marked NonSerialized so the ID list is never written to the asset and starts empty each time
    /// it is loaded.
    /// </summary>
    [System.NonSerialized]
    public List<string> GameWorld_UsersEntities_Dictionary_IDs_List_For_RunTime_Iteration = new List<string>();
    public Dictionary<string, Entity> GameWorld_NPCEntities_Dictionary = new Dictionary<string, Entity>();
    public Dictionary<string, Entity> GameWorld_AIEntities_Dictionary = new Dictionary<string, Entity>();

    public List<LivingEntity_DataBaseTemplate> Saved_Entity_Identity_Data = new List<LivingEntity_DataBaseTemplate>();

}
