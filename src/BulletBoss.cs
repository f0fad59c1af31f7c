/*
 * Moves a boss projectile until it hits something, then stops it and disables its collider so it
 * reacts only once. Landing on ground or a platform only counts while falling, and then it either
 * plays "Explosion" or is destroyed at once, depending on AnimDestroy. Hitting the player always
 * explodes and kills the player. Touching a bullet always explodes.
 */
using UnityEngine;

public class BulletBoss : MonoBehaviour {

	public bool AnimDestroy;
	Animator anim;

	void Start () {
		anim = GetComponent<Animator>();
	}
	void Update () {
	}
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag.Contains("Ground")) {
			// A negative y velocity means falling, so a projectile still rising keeps moving.
			if (GetComponent<Rigidbody2D>().velocity.y < 0) {
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				GetComponent<Collider2D>().enabled = false;
				if (AnimDestroy) {
					anim.PlayInFixedTime("Explosion");
				} else {
					DestroyObject();
				}
			}
		} else if (col.gameObject.tag.Contains("Player")) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Collider2D>().enabled = false;
			anim.PlayInFixedTime("Explosion");
			// This assumes every object tagged "Player" has a PlayerController.
			col.transform.GetComponent<PlayerController>().Dead();
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag.Contains("Platform")) {
			if (GetComponent<Rigidbody2D>().velocity.y < 0) {
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				GetComponent<Collider2D>().enabled = false;
				if (AnimDestroy) {
					anim.PlayInFixedTime("Explosion");
				} else {
					DestroyObject();
				}
			}
		} else if (col.gameObject.tag.Contains("Bullet")) {
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Collider2D>().enabled = false;
			anim.PlayInFixedTime("Explosion");
		}
	}

	void DestroyObject () {
		Destroy(gameObject);
	}

}
