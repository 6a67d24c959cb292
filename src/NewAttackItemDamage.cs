using UnityEngine;

/// <summary>
/// Damage carried by an item weapon or an enemy skill object (read by NewAttackItemMove and
/// NewPlayerBodyCollider).
/// </summary>
public class NewAttackItemDamage : MonoBehaviour
{
    public int attackItemDamage;
}
