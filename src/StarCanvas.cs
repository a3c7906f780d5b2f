/*
 * Holds an inspector-assigned star Image and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCanvas : MonoBehaviour
{
    public Image Star;
}
