/*
 * AiEntity holds an AI character's identity and data record, and it needs an AiNodeDetector
 * alongside. The setters use chained assignment, so the same ID or name lands in both the entity's
 * field and DataBase; DataBase must be assigned before they are called.
 */
using UnityEngine;
using UnityEngine.AI;

namespace IxvaVo
{
    [RequireComponent (typeof(AiNodeDetector))]
    public class AiEntity : MonoBehaviour
    {
        string cacheAnimationType;

        public string TargetedDeviceUser_PublicID;

        public GameObject AiBodyMesh; //Temp
        public Ai_DataBase DataBase;
        public string Ai_ID;
        public string Ai_Name;

        public void setAi_ID(string ID)
        {
            this.Ai_ID = DataBase.id = ID;
        }
        public void setAi_Name(string Name)
        {
            this.Ai_Name = DataBase.name = Name;
        }


        // Start is called before the first frame update
        void Start()
        {
            StartAi();
        }

        void StartAi()
        {
          
        }

    }
}
