/*
 * Tags a game object with the bonus kind Character reads on pickup.
 */
using UnityEngine;

public class BonusType : MonoBehaviour
{
    public EBonusType BonusTypeParameter;
}
