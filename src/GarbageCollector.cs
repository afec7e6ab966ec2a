/*
 * Forces a full garbage collection once, when this component starts.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour {

	void Start () {
		System.GC.Collect();
	}
}
