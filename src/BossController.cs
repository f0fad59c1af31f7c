/*
 * Spawns the boss's shots and items as clones of prefabs: SendBullet fires one shot and
 * EspecialPower three, each at pointShoot with its own velocity, and InstItems drops an item at
 * the boss.
 */
using UnityEngine;

public class BossController : MonoBehaviour {

	public static BossController instance;
	public GameObject bulletPrefab, itemPrefab;
	public Transform pointShoot;
	public Vector2 velocityBullet;
	public float initialTimeToAttack, repeatTimeAttack, timeToEspecialPower, timeToInstItems;

	void Start () {
		// Stays null until this Start has run.
		instance = this;
	}
	void SendBullet () {
		Shoot(velocityBullet);
	}
	// A volley: left, straight and right.
	void EspecialPower () {
		// The side shots' x is offset by |y|, so velocityBullet (0, -5) gives (-5, -5), (0, -5)
		// and (5, -5).
		for (int i = -1; i <= 1; i++) {
			Shoot(new Vector2(velocityBullet.x + i * System.Math.Abs(velocityBullet.y), velocityBullet.y));
		}
	}
	void InstItems () {
		Instantiate(itemPrefab, transform.position, Quaternion.identity);
	}
	void Shoot (Vector2 velocity) {
		// bulletPrefab must carry a Rigidbody2D, or the next line throws NullReferenceException.
		GameObject bullet = Instantiate(bulletPrefab, pointShoot.position, Quaternion.identity);
		bullet.GetComponent<Rigidbody2D>().velocity = velocity;
	}
}
