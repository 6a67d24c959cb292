using UnityEngine;

/// <summary>
/// Stage effect spawner on the object tagged "EffectManager". EffectSelect plays effect n at the
/// target: 0 generic, 3 hit on enemy, 5 teleport, 7..10 pet bullet hits, 11 reward, 12 hit on
/// player. Each effect object is removed after a second.
/// </summary>
public class EffectManager_old : MonoBehaviour
{
    public GameObject[] effectList;

    public void EffectSelect(int effectIndex, GameObject target)
    {
        GameObject effect = Instantiate(effectList[effectIndex], target.transform.position, Quaternion.identity) as GameObject;
        Destroy(effect, 1.0f);
    }
}
