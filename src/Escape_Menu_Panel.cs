


/*
 * Wires a settings canvas's toggle, dropdowns and slider to display, quality and music volume.
 * Listeners are added on enable and removed on disable. Each change is applied at once and, except
 * for resolution, also recorded in a GameSettings object that is recreated on every enable. The
 * resolution dropdown is rebuilt from the screen's supported resolutions, so its indices match the
 * resolutions array.
 */
using UnityEngine;

using UnityEngine.UI;


/// <summary>
/// Plain holder for the chosen values. It is not marked serializable, and resolutionIndex is never
/// written by the canvas.
/// </summary>
public class GameSettings

{
    public bool fullscreen;

    public int textureQuality;

    public int antialiasing;

    public int vSync;

    public int resolutionIndex;

    public float musicVolume;
}



public class GameSettingsCanvas : MonoBehaviour

{
    public Toggle fullscreenToggle;

    public Dropdown resolutionDropdown;

    public Dropdown textureQualityDropdown;

    public Dropdown antialiasingDropdown;

    public Dropdown vSyncDropdown;

    public Slider musicVolumeSlider;

    public AudioSource MusicSource;

    public Resolution[] resolutions;

    public GameSettings gameSettings;

    private void OnEnable()

    {
        // A new instance on every enable discards values recorded during any earlier enable.
        gameSettings = new GameSettings();

        fullscreenToggle.onValueChanged.AddListener(delegate

        { OnFullScreenToggle(); });

        resolutionDropdown.onValueChanged.AddListener(delegate

        { OnResolutionChange(); });
        
        textureQualityDropdown.onValueChanged.AddListener(delegate

        { OnTextureQualityChange(); });

        antialiasingDropdown.onValueChanged.AddListener(delegate

        { OnAntialiasingChange(); });

        vSyncDropdown.onValueChanged.AddListener(delegate

        { OnVSyncChange(); });

        musicVolumeSlider.onValueChanged.AddListener(delegate

        { OnMusicVolumeChange(); });

        // The options are added in the same order as Screen.resolutions, which lets
        // OnResolutionChange use the dropdown value directly as an array index.
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();

        foreach (Resolution resolution in resolutions)

        {
            resolutionDropdown.options.Add(new Dropdown.OptionData(resolution.ToString()));
        }
    }

    /// <summary>
    /// RemoveAllListeners clears only listeners added at runtime, which pairs with OnEnable so
    /// re-enabling does not register each handler twice.
    /// </summary>
    private void OnDisable()

    {
        fullscreenToggle.onValueChanged.RemoveAllListeners();

        resolutionDropdown.onValueChanged.RemoveAllListeners();

        textureQualityDropdown.onValueChanged.RemoveAllListeners();

        antialiasingDropdown.onValueChanged.RemoveAllListeners();

        vSyncDropdown.onValueChanged.RemoveAllListeners();

        musicVolumeSlider.onValueChanged.RemoveAllListeners();
    }

    public void OnFullScreenToggle()

    {
        gameSettings.fullscreen = Screen.fullScreen = fullscreenToggle.isOn;
    }

    public void OnResolutionChange()

    {
        // Keeps the current fullscreen state and only changes width and height.
        Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, Screen.fullScreen);
    }
    
    public void OnTextureQualityChange()

    {
        // The dropdown index becomes the master texture limit: 0 keeps full resolution and each
        // higher step halves texture size.
        gameSettings.textureQuality = QualitySettings.masterTextureLimit = textureQualityDropdown.value;
    }

    public void OnAntialiasingChange()

    {
        // Dropdown index n gives 2^n samples, so indices 0 to 3 give 1, 2, 4 and 8.
        gameSettings.antialiasing = QualitySettings.antiAliasing = (int)Mathf.Pow(2, antialiasingDropdown.value);
    }

    public void OnVSyncChange()

    {
        // The index is the vSync count: 0 turns it off, 1 waits for every vertical blank and 2 for
        // every second one.
        gameSettings.vSync = QualitySettings.vSyncCount = vSyncDropdown.value;
    }

    public void OnMusicVolumeChange()

    {
        gameSettings.musicVolume = MusicSource.volume = musicVolumeSlider.value;
    }

    public void OnApplySetting()

    {

    }
}
