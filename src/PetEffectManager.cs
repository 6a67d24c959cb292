/*
 * Spawns numbered effect prefabs as children of a target object and records every copy, so
 * AllEffectDestory can remove them all together. Copies that are already destroyed, for example
 * along with their parent, are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

// 로비 화면의 펫 이펙트 (태그 "EffectManager" 오브젝트에 붙음)
public class PetEffectManager : MonoBehaviour {
	public GameObject[] Effects;	// 번호별 이펙트 원본

	List<GameObject> _effects = new List<GameObject>();

	public void EffectSelect(int _index, GameObject _target) {
		// The index has to lie within Effects. The copy starts at the target's position with no
		// rotation.
		GameObject _effect = Instantiate(Effects[_index], _target.transform.position, Quaternion.identity) as GameObject;
		_effect.transform.parent = _target.transform;
		_effects.Add(_effect);
	}

	public void AllEffectDestory() {
		foreach(GameObject _effect in _effects) {
			if(_effect != null) {
				Destroy(_effect);
			}
		}
		_effects.Clear();
	}
}
