/*
 * Lists three joystick modes: Fixed, Floating and Dynamic, undefined here.
 */
using UnityEngine;

public enum JoystickType
{
    Fixed,
    Floating,
    Dynamic
}
