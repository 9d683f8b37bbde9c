/*
 * Reacts while the device user's entity stands in this trigger. It first updates the entity's
 * stored zone section to this trigger's number. On a later physics step it can swap the user's
 * network camera for a cutscene camera, then swap back once that camera comes within one unit of
 * its end point. A section number of 0 turns the trigger off.
 */
using IxvaVo;
using UnityEngine;

public class Section_Trigger : MonoBehaviour
{
    public int SectionNumber;

    public int cutSceneTriggerNumber;
    public Camera cutSceneCamera;
    public Transform cutSceneCameraEndPosition;
    private float distance;


    /// <summary>
    /// Runs every physics step while the collider overlaps, so each branch below is re-evaluated
    /// repeatedly, not just once on entry.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<GlobalUser>() != null)
        {
            GlobalUser _user = other.GetComponent<GlobalUser>();
            
            Entity _entity = _user.gameObject.GetComponent<Entity>();

            // Only the local device user counts. Section 0 returns before anything else is
            // touched.
            if (!_user.isDeviceUser || SectionNumber == 0) { return; }
             
            // A change happens only on the first step in a new section; after that the numbers
            // match and the code falls through to the cutscene checks.
            if (_entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number != SectionNumber)
            {
                _entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number = SectionNumber;
                // In zone 1 the method returns right after updating the section, so cutscene
                // handling waits until the next physics step.
                if (_entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Number == 1)
                {                    
                    // When the NPC dictionary already holds "Deva", nothing happens. Otherwise
                    // every NPC entry present is printed as a warning.
                    if (Zone1Manager._Script != null && GameWorld._Script != null && GameWorld._Script.DataBase != null && GameWorld._Script.DataBase.GameWorld_NPCEntities_Dictionary.ContainsKey("Deva"))
                    { }
                    else if (GameWorld._Script != null && GameWorld._Script.DataBase != null)
                    {
                        foreach (var item in GameWorld._Script.DataBase.GameWorld_NPCEntities_Dictionary)
                        {
                            print(item.Value.IdentityData.NAME + "is not saved. Check [Launcher_Update_Manager] to ensure data are being saved and loaded properly");
                        }
                    } return;
                }
            }

            if (cutSceneTriggerNumber == 0) { return; }

            if (cutSceneTriggerNumber == 1)
            {
                // Checking the camera's active state makes the swap happen only once per cutscene,
                // even though this runs every step.
                if (!cutSceneCamera.gameObject.activeInHierarchy && GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(GameWorld._Script.DeviceUser_PublicID))
                {
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].GetComponent<GlobalUser>()._NetworkCamera.gameObject.SetActive(false);
                    cutSceneCamera.gameObject.SetActive(true);
                }

                if (cutSceneCameraEndPosition == null) { return; }

                // The camera is not moved here, so the switch back waits until its position comes
                // within 1 unit of the end point.
                distance = Vector3.Distance(cutSceneCamera.transform.position, cutSceneCameraEndPosition.transform.position);

                if (distance < 1)
                {
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].GetComponent<GlobalUser>()._NetworkCamera.gameObject.SetActive(true);
                    cutSceneCamera.gameObject.SetActive(false);
                } 
                return;
            }
        }
    }
}
