/*
 * Declares an empty CoroutineUtilities class in the Utils namespace, separate from the global
 * class of the same name.
 */
using System.Text.RegularExpressions; // Needed for Regex
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Utils {
#region CoroutineUtilities
public class CoroutineUtilities {

}
#endregion
}
