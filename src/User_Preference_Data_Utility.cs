/*
 * Serializable user preferences holding mouse input settings, created with defaults so the nested
 * record is never null on a new instance.
 */
using UnityEngine;


[System.Serializable]
public class User_Preference_Data_Utility
{
    public USER_MOUSE_INPUT_PREFERENCES _Mouse_Input_Preferences = new USER_MOUSE_INPUT_PREFERENCES();
}

[System.Serializable]
public class USER_MOUSE_INPUT_PREFERENCES
{
	/// <summary>
	/// Defaults are damping (1, 0) and sensitivity (1, 1) for the x and y axes.
	/// </summary>
	public Vector2 MOUSE_X_Y_DAMPING = new Vector2(1f, 0f);
	public Vector2 MOUSE_X_Y_SENSITIVITY = new Vector2(1f, 1f);
}
