/*
 * Exposes an array of Transforms, assigned in the inspector, marking positions in the scene.
 */
using UnityEngine;

public class PlayerSpawnPositions : MonoBehaviour {
	public Transform[] Positions;
}
