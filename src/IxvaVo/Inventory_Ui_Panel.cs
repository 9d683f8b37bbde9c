/*
 * Inventory panel that puts a sprite into the first free slot each time a loot chest reports a
 * collected item. onUiManagerStart must be called first. It sizes the occupancy array to match the
 * slots and subscribes to the loot event. The Escape handler toggles the panel, Back hides it, and
 * dragging moves it with the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxvaVo
{
    [System.Serializable]

    public struct Inventory_Ui_Panel : iMenu_Ui_Panel
    {
        public GameObject InventoryPanel;
        [SerializeField]
        public bool[] containItem;
        public GameObject[] inventorySlot;
        private int TotalSlot;
        public SpellDataBase_Template DataBaseInstance;
        public LootChestAnimationTrigger loot;

        private UiManager _UiManager;

        /// <summary>
        /// Replaces any serialized containItem with an all-false array, one entry per slot, so
        /// every slot starts empty.
        /// </summary>
        void _Start()
        {
            TotalSlot = inventorySlot.Length;
            containItem = new bool[TotalSlot];
        }

 
        /// <summary>
        /// Fills the lowest-index empty slot with EmberSprite and marks it taken. When all slots
        /// are taken, nothing changes. Each slot object needs an Image component.
        /// </summary>
        void _AddItem()
        { 
            for (int i = 0; i < inventorySlot.Length; i++)
            {
                if(containItem[i] ==false)
                {
                  inventorySlot[i].GetComponent<Image>().sprite = DataBaseInstance.EmberSprite;
                    containItem[i] = true;
                    break;
                }
            }
        }

        public void onUiManagerStart(UiManager uiManager)
        {
            _UiManager = uiManager;
            _Start();
            // The delegate holds a boxed copy of this struct. Because containItem and
            // inventorySlot are arrays, that copy still marks and fills the same slots.
            loot.OnItemCollected += _AddItem;
        }

        public void onClick_OpenTab()
        {

        }
        /// <summary>
        /// Shows the panel when it is hidden and hides it when it is shown.
        /// </summary>
        public void onClick_Escape_Button()
        {
            if (!InventoryPanel.activeInHierarchy) { InventoryPanel.SetActive(true); return; }
            InventoryPanel.SetActive(false);
        }
        public void onClick_Back_Button()
        {
            if (InventoryPanel.activeInHierarchy) { InventoryPanel.SetActive(false); }
        }
        public void onClick_Next_Button()
        {

        }
        public void onMouseDrag(BaseEventData data)
        {
            PointerEventData pointer_data = (PointerEventData)data;
            Vector2 position;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform,
                pointer_data.position, UiManager._Script.canvas.worldCamera, out position);
            InventoryPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }
}
