/*
 * Scrolls this object and img2 sideways together, wrapping each one back to a start point once it
 * passes a bound, to make a looping background.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
	public GameObject img2;

	public Vector3 positionStart;
	public float speed;
	public float limitX;
	public bool movementLeft;
	int dir = 1;
	
	void Start () {
	}
	
	void Update () {
		// The check uses dir from the previous frame, because dir is set only below. On the first
		// frame it is still 1.
		if (dir == -1) {
			if (transform.position.x < positionStart.x) {
				transform.position = new Vector3(limitX, positionStart.y, positionStart.z);
			}
			if (img2.transform.position.x < positionStart.x) {
				img2.transform.position = new Vector3(limitX, positionStart.y, positionStart.z);
			}
		} else {
			if (transform.position.x > limitX) {
				transform.position = positionStart;
			}
			if (img2.transform.position.x > limitX) {
				img2.transform.position = positionStart;
			}
		}
		if (movementLeft) {
			dir = -1;
		} else {
			dir = 1;
		}
		// For example, with speed 2 and a 0.02 s frame, both images move 0.04 units.
		transform.Translate (new Vector3 (speed * Time.deltaTime*dir, 0, 0));
		img2.transform.Translate (new Vector3 (speed * Time.deltaTime*dir, 0, 0));
	}
}
