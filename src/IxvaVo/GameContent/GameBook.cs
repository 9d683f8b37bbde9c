using System.Collections.Generic;
using UnityEngine;
/**==> one place to handler all gameplay sided scripts consider using raedme to manage/store logic **/
/**==> One Script One Engine Of Game **/ 
/**=> Scripts Decomplile To Game Logic {ScriptName} for a Modiule Script {ScriptName_Engine} for a unity script **/ 
namespace IxvaVo.GameContent
{
    [System.Serializable]
    public struct GameBook
    {
        /**
         * Call this script when user wants to read more books about the current zone
         * */
        [Tooltip("Just Dev Note")]
        public List<Chapter> Chapters;
        string QuestGiverNPCID;
        public void Get_Chapter_NPC_Name_ID(System.String ID)
        {
            if (ID == "1.1")
            {
                QuestGiverNPCID = "Deva";
            }
        }
        public void Update()
        {
            if (!string.IsNullOrEmpty(QuestGiverNPCID)) { if (GameWorld._Script != null && GameWorld._Script.spawnManager != null) { Debug.Log(QuestGiverNPCID+"Ready to give quest"); } }
        }
        public void Get_Entity_Zone_And_Section_Number(float entityMag)
        {
            if (entityMag > 100 && entityMag < 200)
            { Debug.Log("ZoneOne_SectionOne" + entityMag.ToString()); return; }
            Debug.Log("far" + entityMag.ToString());
        }
    }

}
