/*
 * Shows and hides the mouse cursor and tracks whether the game locked it. Cursor locking only
 * happens when a LoginClient instance exists, which is treated as build mode. Outside build mode,
 * the cursor is hidden but stays free. The toggle does nothing while the pointer is over a Ui
 * element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo
{
    [System.Serializable]
    public struct MouseCursor 
    {
        bool lockMouseCursor;
        bool isInBuildMode;

        /// <summary>
        /// isInBuildMode is only ever set to true here, so this must run before the cursor is first
        /// hidden for locking to happen.
        /// </summary>
        public void Set_Default_Values() 
        {
          if (LoginClient._Script != null) { isInBuildMode = true; }
        }
       
        //===========================================================================================
        public void ShowMouseCursor()
        {
            // Has no effect unless the cursor was hidden through Hide_Mouse_Cursor.
            if (lockMouseCursor == true)
            {
                lockMouseCursor = false;
                if (isInBuildMode) { Cursor.lockState = CursorLockMode.None; }
                 Cursor.visible = true;
            }
        }
        public void Hide_Mouse_Cursor()
        {
            lockMouseCursor = true;
            if (isInBuildMode) { Cursor.lockState = CursorLockMode.Locked; }
            else { Cursor.lockState = CursorLockMode.None; }
             Cursor.visible = false;
        }

        public void Show_or_Hide_Cursor()
        {
            // Ignores the call while the pointer is over Ui, so clicking menus doesn't toggle the
            // cursor.
            if (!EventSystem.current.IsPointerOverGameObject()) 
            {
                // Shows the cursor only when it is hidden and locked. Outside build mode,
                // Hide_Mouse_Cursor sets the lock state to None, so in that case this test fails
                // and the cursor is hidden again.
                if (lockMouseCursor == true && Cursor.lockState == CursorLockMode.Locked && Cursor.visible == false)
                { ShowMouseCursor(); }
                else { Hide_Mouse_Cursor(); }              
            }                
        }       
    }
}
