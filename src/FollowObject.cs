/*
 * Copies target's world position every frame; rotation and scale are not followed.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

	public Transform target;

	void Update () {
		transform.position = target.position;
	}
}
