/*
 * Instantiates each listed prefab once per run and keeps it across scene loads; a static flag
 * skips later Awake calls.
 */
using UnityEngine;

public class DontDestroyLoader : MonoBehaviour {
	private static bool isLoaded = false;
	public GameObject[] prefabs;

	// Use this for initialization
	void Awake () {
		if (isLoaded) {
			return;
		}
		isLoaded = true;
		if (prefabs == null) {
			return;
		}

		foreach (var prefab in prefabs) {
			var obj = GameObject.Instantiate(prefab);
			GameObject.DontDestroyOnLoad (obj);
		}
	}
}
