using Game.Modes;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class LuckySpinCountdownTimer : MonoBehaviour
{
      
}
