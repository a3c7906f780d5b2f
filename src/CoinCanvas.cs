/*
 * Holds a coin image reference that is set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCanvas : MonoBehaviour
{
    public Image Coin;
}
