/*
 * Patrols waypoints the same way as AirWayPoint while looping anims[0]. BulletHit treats this
 * component's presence as marking a patroller, and Enemy disables it once chasing starts.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {

	public Transform[] waypoint;
	public float patrolSpeed = 3;
	public float dampingLook;
	public float pauseDuration;
	public string[] anims;
	public bool loop = true;

	float playerDistance;
	float curTime;
	int currentWaypoint;

	CharacterController character;
	Animation enemyAnim;
	Animation enemyAnimation;
	void Start () {
		character = GetComponent<CharacterController>();
		enemyAnim = GetComponent<Animation>();
	}
	void Update () {
    GetComponent<Animation>().CrossFade(anims[0], .1f);

		if (currentWaypoint < waypoint.Length) {
			patrol();
		}else if (loop) {
			currentWaypoint = 0;
		}
	}
	void patrol() {
		Vector3 moveToward = waypoint[currentWaypoint].position;
		moveToward.y = transform.position.y;
		
		Vector3 d = moveToward - transform.position;
		// Arrival means within 0.5 units, measured flat, because moveToward takes this object's
		// height.
		if (d.magnitude < .5) {
			// curTime 0 means no pause has begun: with pauseDuration 2, arriving at 10 s moves on
			// at 12 s.
			if (curTime == 0) {
				curTime = Time.time;
			}
			if (Time.time - curTime >= pauseDuration) {
				currentWaypoint++;
				curTime = 0;
			}
		}else {
			character.Move(d.normalized * patrolSpeed * Time.deltaTime);
			Quaternion rotation = Quaternion.LookRotation(moveToward - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * dampingLook);
		}
	}
}
