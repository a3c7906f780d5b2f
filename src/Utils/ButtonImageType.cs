/*
 * Lists button image styles, numbered 0 to 2 from DISABLE upward.
 */
using UnityEngine;

namespace Utils
{
public enum ButtonImageType
{
    DISABLE = 0,
    BLUE,
    ORANGE
}
}
