/*
 * Declares a MonoBehaviour component that has no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class LuckySpinCountdownTimer : MonoBehaviour
{
      
}
