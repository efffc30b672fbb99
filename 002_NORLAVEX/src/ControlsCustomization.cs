/*
 * Chooses, stores and restores the player's control type. The static constructor runs once, on
 * first use of the class. It picks a default (Touchpad in the editor, AutoJoystick elsewhere),
 * takes a saved value from PlayerPrefs when one exists, and assigns the result through the
 * property. Every assignment passes the value on to PlayerControls and persists it.
 */
using System;
using NORLAVEX.Controls;
using UnityEngine;

public static class ControlsCustomization
{
    /// <summary>
    /// Backing value; change it only through the property so PlayerControls and PlayerPrefs stay in
    /// step.
    /// </summary>
    private static ControlType _controlType;

    private const string ControlTypeKeyName = "ControlType";

    public static ControlType ControlType
    {
        get { return _controlType; }
        set
        {
            _controlType = value;
            PlayerControls.ControlType = _controlType;
            // Stored as the enum's integer value, so reordering ControlType members would change
            // what saved numbers mean.
            PlayerPrefs.SetInt(ControlTypeKeyName, (int)_controlType);
            PlayerPrefs.Save();
        }
    }

    static ControlsCustomization()
    {
        ControlType controlType = Application.isEditor ? ControlType.Touchpad : ControlType.AutoJoystick;
        if (PlayerPrefs.HasKey(ControlTypeKeyName))
        {
            int controlVal = PlayerPrefs.GetInt(ControlTypeKeyName);
            // A saved integer that matches no enum member is ignored, so the default stays in
            // force.
            if (Enum.IsDefined(typeof(ControlType), controlVal))
            {
                controlType = (ControlType)controlVal;
            }
        }
        // Going through the setter pushes the value to PlayerControls and writes it back to prefs
        // even when nothing changed.
        ControlType = controlType;
    }
}
