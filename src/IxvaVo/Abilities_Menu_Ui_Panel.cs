/*
 * Shows the abilities panel and fills its slot images from the device user's ability data. Opening
 * through the Escape handler finds the local user's entity in the game world database and reads
 * the Barbarian_Class component on it. Each ability sprite is then copied into the slot at the
 * same index. The Back and Escape handlers hide the panel, and dragging moves the panel to the
 * pointer. Ability_Slot describes one bindable action and is also used by the key-binding
 * settings.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

namespace IxvaVo
{
    [System.Serializable]

    public struct Abilities_Menu_Ui_Panel : iMenu_Ui_Panel
    {
        public GameObject AbilitiesMenuPanel;

        //Ability Slots
        public List<Ability_Slot> slots;
        //Abilities Menu Items===========================================================================================================================

        public void onClick_Back_Button()
        {
            if (AbilitiesMenuPanel.activeInHierarchy) { AbilitiesMenuPanel.SetActive(false); }
        }
        /// <summary>
        /// Works as a toggle. A visible panel is hidden and the method stops there. A hidden panel
        /// is shown and then refreshed. If the device user has no entity in the users dictionary,
        /// or its ability list holds fewer than 27 entries, the panel opens with the images it
        /// already had.
        /// </summary>
        public void onClick_Escape_Button()
        {
            if (AbilitiesMenuPanel.activeInHierarchy) { AbilitiesMenuPanel.SetActive(false); return; }
            AbilitiesMenuPanel.SetActive(true);
            //=========================================================================================================================================
            if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.TryGetValue(GameWorld._Script.DeviceUser_PublicID, out Entity device_user_entity) == false || device_user_entity == null) { return; }
            // The TryGetValue guard above makes sure the key exists before this second lookup by
            // the same public ID.
            Barbarian_Class local_barbarian_class = GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].GetComponent<Barbarian_Class>();

            //This checks that barbarian_class_data holds the full ability list; if not, the Ui is left as it is
            if (local_barbarian_class.BARBARIAN_CLASS_DATA.Abilities.Count < 27) { return; }
            //=========================================================================================================================================

            //This Updates The Ui to match the game_world data
            for (int i = 0; i < slots.Count; i++)
            {
                // Slot i takes the sprite of ability i, so the slots list must be in the same
                // order as the ability list. A slot without an Image, or an ability without a
                // sprite, is skipped and keeps its current picture.
                if (slots[i].abilityPower_imagee != null)
                {
                    if (local_barbarian_class.BARBARIAN_CLASS_DATA.Abilities[i].abilityPower_sprite != null)
                    {
                        slots[i].abilityPower_imagee.sprite = local_barbarian_class.BARBARIAN_CLASS_DATA.Abilities[i].abilityPower_sprite;

                        // Calls Write on the entity's thisGlobalUser with a fixed string, once for
                        // each slot whose sprite is replaced.
                        GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].thisGlobalUser.Write("0.");
                    }
                }
            }
        }
        public void onClick_Next_Button()
        {

        }

        public void onClick_OpenTab()
        {

        }

        /// <summary>
        /// Moves the panel to the pointer. The data must really be a PointerEventData, or the cast
        /// throws.
        /// </summary>
        public void onMouseDrag(BaseEventData data)
        {
            PointerEventData pointer_data = (PointerEventData)data;
            Vector2 position;
            // Turns the pointer's screen position into a point local to the canvas rect, using the
            // canvas's world camera (null for an overlay canvas). TransformPoint then returns it
            // to world space, so the panel's pivot sits under the pointer.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform,
                pointer_data.position, UiManager._Script.canvas.worldCamera, out position);
            AbilitiesMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }




    /// <summary>
    /// One bindable action: its key, the name used for matching, the unlock level and the Ui pieces
    /// that show it. GameSetting_Controller_Menu_Panel keeps arrays of these as its key bindings.
    /// </summary>
    [System.Serializable]
    public struct Ability_Slot
    {
        public KeyCode Activation_KeyCode;
        public string name;
        [Tooltip("level_required_to_be_Unlocked")] public int level;
        [Tooltip("drag an image here")] public Image abilityPower_imagee;
        [Tooltip("drag a sprite here")] public Sprite abilityPower_sprite;
        [Tooltip("abilityPower_Description")] public string abilityPower_Description;
        [Tooltip("abilityPower_rank_icons")] public List<Image> abilityPower_rank_icons;

        //=========================================================================================================================================
        public KeyCode Click(string abilityName)
        {
            // Returns this slot's key only when abilityName equals name exactly (case-sensitive).
            // Any other name gives KeyCode.None. For example, a slot named "Jump" bound to Space
            // returns Space for Click("Jump") and None for Click("jump").
            if (name == abilityName) { return Activation_KeyCode; }
            return KeyCode.None;
        }
    }
}
