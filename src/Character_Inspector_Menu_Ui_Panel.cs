/*
 * Serializable struct whose handlers show, hide or drag the character inspector panel. Showing or
 * hiding also switches the Camera on the model-viewer marker object under the local player's
 * entity. That entity comes from the world database's users dictionary, keyed by the device user's
 * public ID. onUiManagerStart stores the UiManager, while the drag handler reads UiManager._Script
 * instead.
 */
using IxvaVo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public struct Character_Inspector_Menu_Ui_Panel : iMenu_Ui_Panel
{
    private UiManager _UiManager;
    public GameObject CharacterInspectorMenuPanel;
    
   
 
    //Start
    public void onUiManagerStart(UiManager uiManager)
    {
        _UiManager = uiManager;

    }
    
    public void onClick_OpenTab()
    {

    }
    public void onClick_Next_Button()
    {

    }

    //Back_Button
    public void onClick_Back_Button()
    {
        // Back only hides the panel: if it is already hidden, nothing changes, including the
        // camera.
        if (CharacterInspectorMenuPanel.activeInHierarchy)
        {

            CharacterInspectorMenuPanel.SetActive(false);

            // The camera is found by searching the entity's children for the marker component and
            // taking the Camera on that same object. A null entity is skipped, which leaves the
            // panel hidden but the camera unchanged.
            if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID] != null)
            {
                GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].GetComponentInChildren<User_Character_Inpector_Model_Viewer_Camera>().gameObject.GetComponent<Camera>().enabled = false;
            }
        }
    }        
    
    //Close_Button
    public void onClick_Escape_Button()
    {
        // Escape toggles the panel and keeps the camera in step with it. A shown panel becomes
        // hidden with the camera off, and a hidden one becomes shown with the camera on.
        if (CharacterInspectorMenuPanel.activeInHierarchy)
        {
            CharacterInspectorMenuPanel.SetActive(false);
            if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID] != null)
            {
                GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].GetComponentInChildren<User_Character_Inpector_Model_Viewer_Camera>().gameObject.GetComponent<Camera>().enabled = false;
            }
        }
        else if(CharacterInspectorMenuPanel.activeInHierarchy == false)
        {
            CharacterInspectorMenuPanel.SetActive(true);
            if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID] != null)
            {
                GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].GetComponentInChildren<User_Character_Inpector_Model_Viewer_Camera>().gameObject.GetComponent<Camera>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Expects pointer event data, and the cast throws for other event types. The pointer's screen
    /// point is mapped into canvas-local space through the canvas's worldCamera and then back to
    /// world space, so the panel's pivot follows the pointer.
    /// </summary>
    public void onMouseDrag(BaseEventData data)
    {
        PointerEventData pointerData = (PointerEventData)data;
        Vector2 position;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform, pointerData.position, UiManager._Script.canvas.worldCamera, out position);
        CharacterInspectorMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
    }
}
