/*
 * Keeps a list of flicker cubes registered through AddFlicker and switches their colliders,
 * renderers and animations together. Two flags remember the last requested states so
 * UpdateFlickerStatus can reapply them to cubes added later.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlickerManager : MonoBehaviour {
	[SerializeField] RoadManager m_RoadManager;
	List<GameObject> FlickerCubes = new List<GameObject>();
	public bool IsCubesEnable;
	public bool IsUpdatingCubes;
	bool IsBlinking;

	// Use this for initialization
	void Start () {
	}

	public void SetCubesEnable(bool enable) {
		foreach(GameObject cube in FlickerCubes) {
			cube.GetComponent<BoxCollider>().enabled = enable;
			cube.GetComponent<MeshRenderer>().enabled = enable;
		}
		IsCubesEnable = enable;
	}

	public void SetCubesBlink(bool play) {
		IsBlinking = play;
		foreach(GameObject cube in FlickerCubes) {
			if (cube.GetComponent<Animation>() == null) {
				// A missing Animation is only logged; the loop carries on and the checks below
				// skip that cube.
				Debug.LogError(cube.transform.parent.parent.name + " animation is null!");
			}
			if (play) {
				if (cube && cube.animation && !cube.animation.isPlaying) {
					cube.animation.Play();
				}
			} else {
				if (cube && cube.animation) {
					cube.animation.Stop();
					// Stopping also clears IsCubesEnable but leaves colliders and renderers as
					// they are.
					IsCubesEnable = false;
				}
			}
		}
	}

	/// <summary>
	/// Only true flags are reapplied; a false flag changes nothing.
	/// </summary>
	public void UpdateFlickerStatus() {
		if (IsCubesEnable) {
			SetCubesEnable(true);
		}
		if (IsBlinking) {
			SetCubesBlink(true);
		}
	}

	public void AddFlicker(GameObject flicker) {
		FlickerCubes.Add(flicker);
	}
}
