/*
 * Three axis choices: both axes, horizontal only, or vertical only.
 */
using UnityEngine;

public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical
}
