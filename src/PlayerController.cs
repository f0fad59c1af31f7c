/*
 * Holds the player's shoot flag, and Dead removes the player by deactivating its object.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public bool canShoot;

	public void Dead () {
		gameObject.SetActive(false);
	}
}
