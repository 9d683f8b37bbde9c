/*
 * Spawns user entities from a prefab and registers them in GameWorld's entity dictionary and ID
 * list, which the game loop iterates. Spawn_Offline_Online_DeviceUser spawns the local user once
 * at spawnPoint and chooses the name and ID by mode. Render_Game_Play also calls Spawn for remote
 * users. Spawn instantiates the prefab, fills in the identity, decides whether it is the device
 * user, and registers it only when the GlobalUser initialization callback returns true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVo {
    public class User_Spawner_Handler : MonoBehaviour
    {
        public Queue<LivingEntity_DataBaseTemplate> SpawnQueue;
        GameObject player;
        public Transform spawnPoint;
        public void Spawn_Offline_Online_DeviceUser() {
            // Both the prefab and the absence of a device-user entry are required. Otherwise only
            // an error is logged and nothing spawns.
            if (GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate.globalUserPrefab != null) {

                if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(GameWorld._Script.DeviceUser_PublicID) == false) {
                    Debug.Log("Spawning Device User");
                    // Copies the spawn point's position and Euler rotation into the template form
                    // that Spawn takes.
                    Vector3Template position = new Vector3Template {
                        x = spawnPoint.position.x,
                        y = spawnPoint.position.y,
                        z = spawnPoint.position.z
                    };

                    Vector3Template rotation = new Vector3Template {
                        x = spawnPoint.eulerAngles.x,
                        y = spawnPoint.eulerAngles.y,
                        z = spawnPoint.eulerAngles.z
                    };
                    // Offline, the ID passed is DeviceUser_PublicID. Online, the login's private
                    // ID is passed, which Spawn compares with LoginClient to mark the device user.
                    if (GameWorld._Script.isOffline) {
                        Spawn("Offline_Player", GameWorld._Script.DeviceUser_PublicID, position, rotation);
                    }
                    else {
                        Spawn(LoginClient._Script.DeviceUser_NAME, LoginClient._Script.DeviceUser_PrivateID, position, rotation);
                    }
                    
                } else {
                    Debug.LogError("User Already Exist In: GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary");
                }
                
            } else {
                Debug.LogError("Cant Find the objec to spawn: The Spawnable Objects - Container scriptable-object Isnt Available");
            }
        }
        public void Spawn (string Name, string ID, Vector3Template position, Vector3Template rotation) {
            // Returns without spawning when no GameWorld exists or the ID is already a key. For an
            // online device user this test uses the private ID, while the entry below is keyed by
            // the public ID.
            if (GameWorld._Script == null || GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(ID) == true)
            {
                return;
            }
            GameObject _copyGameObject = Object.Instantiate(GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate.globalUserPrefab);

            if (GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate.globalUserPrefab == null)
            {
                Debug.LogError("GlobalPlayer_Prefab is missing from objects database template");
            }
            if (_copyGameObject.GetComponent<GlobalUser>() == null || _copyGameObject.GetComponent<Entity>() == null)
            {
                Debug.LogError("GlobalPlayer_Prefab is missing scripts, there could be more scripts missing");
            }

            _copyGameObject.transform.SetPositionAndRotation(new Vector3(position.x, position.y, position.z), Quaternion.Euler(rotation.x, rotation.y, rotation.z));

            GlobalUser Usercomponent = _copyGameObject.GetComponent<GlobalUser>();
            // Links the GlobalUser to the Entity on the same object, since every identity write
            // below goes through that Entity.
            Usercomponent._Entity = Usercomponent.GetComponent<Entity>();
            // Offline mode makes every spawned user unconnected, which sends it through the
            // LoginClient check below and the camera step at the end.
            Usercomponent.isConnected = !GameWorld._Script.isOffline;
            Usercomponent._Entity.IdentityData.NAME = Name;
            Usercomponent._Entity.IdentityData.ID = ID;
            Usercomponent._Entity.IdentityData.TYPE = "USER";

            if (Usercomponent.isConnected) {

                // Online, only the ID equal to the login's private ID becomes the device user, and
                // it takes its zone from LoginClient.
                if (ID == LoginClient._Script.DeviceUser_PrivateID) {
                    Usercomponent.isDeviceUser = true;
                    Usercomponent._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Number = LoginClient._Script.DeviceUser_Zone_Number;
                    Usercomponent._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number = LoginClient._Script.DeviceUser_Zone_Section_Number;
                }
            } else {

                // Offline with no LoginClient, the spawn becomes the device user in zone 1 section
                // 1, the zone the game loop drives.
                if (LoginClient._Script == null) {
                    Usercomponent.isDeviceUser = true;
                    Usercomponent._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Number = 1;
                    Usercomponent._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number = 1;
                }
            }
            if (Usercomponent.isDeviceUser)
            {
                // The prefix marks the role in the hierarchy, for example "NewPlayer" becomes
                // "Global_User: NewPlayer".
                _copyGameObject.name = $"Device_User: {Name}";
            }
            else
            {
                _copyGameObject.name = $"Global_User: {Name}";
            }


            // Status starts with isSpawning true and an empty combat status.
            Usercomponent._Entity.IdentityData.User_Status = new User_Status_Constructor_Class {
                isSpawning = true,
                Combat_Status = new Combat_Status_Constructor_Class()
            };

            // connects the entity(the parent) to the globalplayer script(the child)
            if (Usercomponent._Entity.thisGlobalUser == null) {
                Usercomponent._Entity.thisGlobalUser = Usercomponent;
            }

            // Registration happens only when initialization succeeds. The device user is keyed by
            // DeviceUser_PublicID whatever ID was passed, and other users by their own ID.
            // Dictionary.Add throws on a key that is already present.
            if (Usercomponent.On_Initialize_GlobalUser_Callback()) {
                if (Usercomponent.isDeviceUser) {
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.Add(GameWorld._Script.DeviceUser_PublicID, Usercomponent._Entity);
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary_IDs_List_For_RunTime_Iteration.Add(GameWorld._Script.DeviceUser_PublicID);
                }  else {
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.Add(ID, Usercomponent._Entity);
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary_IDs_List_For_RunTime_Iteration.Add(ID);
                }
                Usercomponent.isSpawn_Completed = true;
            }
            // Offline, each spawn enables the camera of the entry under DeviceUser_PublicID and
            // runs the scene load, so that entry must already be registered.
            if (Usercomponent.isConnected == false) {
                GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].thisGlobalUser._NetworkCamera.EnableCamera();
                GameWorld._Script.scene_Transition_Manager.Load();
            }
            Debug.Log("Spawned " + Name);
        }
    }

}
