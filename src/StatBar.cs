/*
 * Holds only a fillAmount number, with no clamping or drawing.
 */
using UnityEngine;

public class StatBar : MonoBehaviour
{
    public float fillAmount;
}
