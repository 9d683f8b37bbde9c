/*
 * Serializable menu panel structs implementing iMenu_Ui_Panel, each wrapping a panel GameObject.
 * Back only hides the panel, Escape toggles it, and dragging moves it to follow the pointer across
 * UiManager's canvas. Being structs, they are copied on assignment, so state such as a stored
 * UiManager lives only in the copy it was set on.
 */
using IxvaVo;
using IxvaVo.GameContent;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[Serializable]
public struct DungeonMaster_Menu_Ui_Panel : iMenu_Ui_Panel
{
    public GameObject DungeonMasterMenuPanel;
    public NavBar _NavBar;
    public QuestUi questUi;
    public GameObject Content_Selection_Tabs_ScrollRect;
    public Text Content_Selection_Type;
    public Button button0;
    public Button button1;
    public Button button2;
    public Text text;

    /// <summary>
    /// Only hides the panel; an already hidden panel stays hidden.
    /// </summary>
    public void onClick_Back_Button()
    {
        if (DungeonMasterMenuPanel.activeInHierarchy)
        {
            DungeonMasterMenuPanel.SetActive(false);
        }
    }

    public void onClick_Escape_Button()
    {
        if (!DungeonMasterMenuPanel.activeInHierarchy)
        {
            DungeonMasterMenuPanel.SetActive(true);
        }
        else
        {
            DungeonMasterMenuPanel.SetActive(false);
        }
    }
    public void onClick_Next_Button()
    {
    }

    public void onClick_OpenTab()
    {
    
    }

    /// <summary>
    /// Casting to PointerEventData throws if the event is of another kind. The screen point becomes
    /// a canvas-local point and then world space, so the panel's pivot follows the pointer under
    /// the canvas camera.
    /// </summary>
    public void onMouseDrag(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;
        Vector2 localpoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform,
            pointerEventData.position, UiManager._Script.canvas.worldCamera,
            out localpoint);
        DungeonMasterMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(localpoint);
    }
}

[Serializable]
public struct Feat_Menu_Ui_Panel :  iMenu_Ui_Panel
{
    public GameObject FeatMenuPanel;
    private UiManager _UiManager;

    /// <summary>
    /// Stores the manager only in this struct copy; the drag handler below reads the static
    /// UiManager._Script.
    /// </summary>
    public void onUiManagerStart(UiManager uiManager)
    {
        _UiManager = uiManager;
    }

    public void onClick_Back_Button()
    {
        if (FeatMenuPanel.activeInHierarchy == true)
        {
            FeatMenuPanel.SetActive(false);
        } 
    }
    /// <summary>
    /// Toggles visibility, so Escape both opens and closes the feat panel.
    /// </summary>
    public void onClick_Escape_Button()
    {
        if (FeatMenuPanel.activeInHierarchy == false)
        {
            FeatMenuPanel.SetActive(true);
        }
        else
        {
            FeatMenuPanel.SetActive(false);
        }
    }
    public void onClick_Next_Button()
    {
    }

    public void onClick_OpenTab()
    {
    }

    /// <summary>
    /// Same pointer-to-canvas conversion as the dungeon master panel, moving the feat panel's pivot
    /// to the pointer.
    /// </summary>
    public void onMouseDrag(BaseEventData data)
    {
        PointerEventData pointerEventData = (PointerEventData)data;
        Vector2 localpoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform,
            pointerEventData.position, UiManager._Script.canvas.worldCamera,
            out localpoint);
        FeatMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(localpoint);
    }
}
