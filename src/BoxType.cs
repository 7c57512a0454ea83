/*
 * Tags a box with its kind; Character counts Metal boxes twice.
 */
using UnityEngine;

public class BoxType : MonoBehaviour
{
    public EBoxType BoxTypeParameter;
}
