/*
 * Holds the settings menu panel and its controls. Each change handler applies one value to the
 * engine and stores the same value in gameSettings (resolution is not stored). The Escape handler
 * toggles the panel, Back hides it, and dragging moves it. It also holds the controller settings
 * struct that Menu_Ui_Button reaches through UiManager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace IxvaVo
{

    [System.Serializable]

    public struct Settings_Menu_Panel : iMenu_Ui_Panel
    {
        public GameObject SettingMenuPanel;

        public Toggle fullscreenToggle;
        public TMP_Dropdown resolutionDropdown;
        public TMP_Dropdown textureQualityDropdown;
        public TMP_Dropdown antialiasingDropdown;
        public TMP_Dropdown vSyncDropdown;
        public Slider musicVolumeSlider;
        public AudioSource MusicSource;
        /// <summary>
        /// Must be in the same order as the resolution dropdown's options, because the dropdown
        /// index selects the entry.
        /// </summary>
        public Resolution[] resolutions;
        public GameSettings gameSettings;
        public CanvasScaler canvasScaler;
        //Settings Menu Items===========================================================================================================================
        public GameSetting_Controller_Menu_Panel thisGameSetting_Controller_Menu_Panel;
        public void onClick_Back_Button()
        {
            if (SettingMenuPanel.activeInHierarchy) { SettingMenuPanel.SetActive(false); }
        }
        public void onClick_Escape_Button()
        {
            if (SettingMenuPanel.activeInHierarchy) { SettingMenuPanel.SetActive(false); return; }
            SettingMenuPanel.SetActive(true);
        }
        public void onClick_Next_Button()
        {

        }
        public void onClick_OpenTab()
        {

        }

        //=========================================================================================================================================
        public void OnFullScreenToggle()
        {
            // Sets both the screen's fullscreen state and the stored setting from the toggle.
            gameSettings.fullscreen = Screen.fullScreen = fullscreenToggle.isOn;
        }
        public void OnResolutionChange()
        {
            // Keeps the current fullscreen state and changes only the width and height.
            Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, Screen.fullScreen);
        }
        public void OnTextureQualityChange()
        {
            // A dropdown index of 0 means full-size textures. Each step up halves the texture size
            // the engine uses.
            QualitySettings.masterTextureLimit = gameSettings.textureQuality = textureQualityDropdown.value;
        }
        public void OnAntialiasingChange()
        {
            // Dropdown index n becomes 2 to the power n: 0 gives 1, 1 gives 2, 2 gives 4, 3 gives
            // 8.
            QualitySettings.antiAliasing = gameSettings.antialiasing = (int)Mathf.Pow(2, antialiasingDropdown.value);
        }
        public void OnVSyncChange()
        {
            // The index is used directly as the number of vertical blanks to wait per frame, with
            // 0 meaning vsync is off.
            QualitySettings.vSyncCount = gameSettings.vSync = vSyncDropdown.value;
        }
        public void OnMusicVolumeChange()
        {
            MusicSource.volume = gameSettings.musicVolume = musicVolumeSlider.value;
        }

        public void OnApplySetting()
        {

        }

        //=========================================================================================================================================
        public void onMouseDrag(BaseEventData data)
        {
            PointerEventData pointer_data = (PointerEventData)data;
            Vector2 position;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform,
                pointer_data.position, UiManager._Script.canvas.worldCamera, out position);
            SettingMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }
}
