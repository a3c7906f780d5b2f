/*
 * ScriptableObject holding one setting, a pixels-per-unit scale defaulting to 100.
 */
using UnityEngine;

public class Shapes2DPrefs : ScriptableObject
{
    
    public float pixelsPerUnit=100;

}
