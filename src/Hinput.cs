/*
 * Exposes gamepads through static properties; each getter calls Updater.CheckInstance, builds its
 * object on first read and reuses it afterwards.
 */
using System.Collections.Generic;
using HinputClasses;
using HinputClasses.Internal;

public static class Hinput
{
    static List<Gamepad> _gamepad;
    /// <summary>
    /// The first read fills the list with eight gamepads, numbered 0 to 7.
    /// </summary>
    public static List<Gamepad> gamepad
    { get { Updater.CheckInstance(); if (_gamepad == null) { _gamepad = new List<Gamepad>(); for (int i = 0; i < 8; i++) _gamepad.Add(new Gamepad(i)); } return _gamepad; } }
    static Gamepad _anyGamepad;
    public static Gamepad anyGamepad
    { get { Updater.CheckInstance(); if (_anyGamepad == null) _anyGamepad = new AnyGamepad(); return _anyGamepad; } }
    /// <summary>
    /// Goes through anyGamepad, so it shares that lazy creation.
    /// </summary>
    public static Pressable anyInput => anyGamepad.anyInput;
}
