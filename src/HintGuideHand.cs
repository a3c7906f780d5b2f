/*
 * Image component that holds a serialized Text reference and has no behaviour.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class HintGuideHand : MonoBehaviour
{
    [SerializeField]
    public Text titleText;
}
