/*
 * Holds prefab references for spawnable world objects as a ScriptableObject asset: a network
 * camera, a global user prefab, an astral hound, two astral projections, and a male and female
 * prefab for each of six races. It has no methods, and SpawnManager keeps a reference to it as
 * GameObjectsDataBaseTemplate.
 */
using System.Collections;
using System.Collections.Generic;
using MelvoLor;
using UnityEngine;
using UnityEngine.EventSystems;


namespace IxvaVo
{
     /// <summary>
     /// Lets a designer create the asset from the Assets create menu under SpawnableObjects, with a
     /// default file name.
     /// </summary>
     [CreateAssetMenu(fileName = "GameWorldSpawnableObjectsDataBase", menuName = "SpawnableObjects/GameWorldObjectDataBase")]
     
    public class GameWorldObjectsDataBase : ScriptableObject
    {
        //Network -----
        public GameObject NetworkCamera;
        
        public GameObject globalUserPrefab;
        
        [Header("Astral Hound")]
        [Space(10)]
        public GameObject AstrialHound_Prefab;
        
        [Header("Astral Projections")]
        [Space(10)]
        public GameObject Humanoid_Astral_Projection;
        public GameObject Non_Humanoid_Astral_Projection;
        
        /// <summary>
        /// This header has no field of its own, so it and the next header are both drawn above the
        /// first DragonBorn field.
        /// </summary>
        [Header("The 6 Races")]
        [Space(10)]

        [Header("Dragon Born Race")]
        [Space(10)]
        public GameObject Male_DragonBorn_Prefab;
        public GameObject Female_DragonBorn_Prefab;
        
        [Header("Gnome Race")]
        [Space(10)]
        public GameObject Male_Gnome_Prefab;
        public GameObject Female_Gnome_Prefab;
        
        [Header("Elf Race")]
        [Space(10)]
        public GameObject Male_Elf_Prefab;
        public GameObject Female_Elf_Prefab;
        
        [Header("Half_Orc Race")]
        [Space(10)]
        public GameObject Male_Half_Orc_Prefab;
        public GameObject Female_Half_Orc_Prefab;
        
        [Header("Human Race")]
        [Space(10)]

        public GameObject Male_Human_Prefab;
        public GameObject Female_Human_Prefab;
        
        [Header("Tiefling Tiefling")]
        [Space(10)]
        public GameObject Male_Tiefling_Prefab;
        public GameObject Female_Tiefling_Prefab;

        /// <summary>
        /// Unity's serializer does not save Queue fields, so this queue is never stored in the
        /// asset and starts empty each time the object is loaded.
        /// </summary>
        public Queue<GameObject> globalUserPrefab_SpawnPool = new Queue<GameObject>();
        
    }
}
