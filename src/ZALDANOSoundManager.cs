using UnityEngine;
using System.Collections.Generic;

// 사운드 라이브러리 : 그룹별로 AudioSource 를 모아 두고 볼륨/정지를 그룹 단위로 처리
public class ZALDANOSoundManager : MonoBehaviour {
	[System.NonSerialized]
	public string SoundFolder = string.Empty;	// Resources 안의 현재 사운드 폴더

	Dictionary<string, List<AudioSource>> _groups = new Dictionary<string, List<AudioSource>>();
	Dictionary<string, float> _volumes = new Dictionary<string, float>();

	public void CreateGroup(string _group) {
		if(!_groups.ContainsKey(_group)) {
			_groups.Add(_group, new List<AudioSource>());
			_volumes.Add(_group, 1.0f);
		}
	}

	// 사운드 하나를 자식 오브젝트의 AudioSource 로 만들어 그룹에 등록
	public AudioSource LoadResourcesSound(string _group, string _clipName) {
		CreateGroup(_group);

		GameObject _obj = new GameObject(_clipName);
		_obj.transform.parent = transform;

		AudioSource _source = _obj.AddComponent<AudioSource>();
		_source.clip = new AudioClip();		// 소리 없는 빈 클립 (SoundFolder + 이름의 자리)
		_source.clip.name = _clipName;
		_source.volume = _volumes[_group];
		_groups[_group].Add(_source);
		return _source;
	}

	public void SetVolume(string _group, float _volume) {
		CreateGroup(_group);
		_volumes[_group] = _volume;
		foreach(AudioSource _source in _groups[_group]) {
			_source.volume = _volume;
		}
	}

	public void Stop(string _group) {
		if(!_groups.ContainsKey(_group)) {
			return;
		}
		foreach(AudioSource _source in _groups[_group]) {
			_source.Stop();
		}
	}
}
