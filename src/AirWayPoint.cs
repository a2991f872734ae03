/*
 * Walks a CharacterController through the waypoint transforms in order and pauses pauseDuration
 * seconds at each one. It starts again from the first waypoint when loop is set, and otherwise
 * stays put after the last. Update calls patrol every frame, and curTime and currentWaypoint carry
 * the pause and the progress between frames.
 */
using UnityEngine;

public class AirWayPoint : MonoBehaviour {

	public Transform[] waypoint;
	public float patrolSpeed = 3;
	public float dampingLook;
	public float pauseDuration;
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
		if (currentWaypoint < waypoint.Length) {
			patrol();
		}else if (loop) {
			currentWaypoint = 0;
		}
	}
	void patrol() {
		Vector3 moveToward = waypoint[currentWaypoint].position;
		// Copies this object's own height, so only horizontal distance counts and the body never
		// heads up or down toward a raised marker.
		moveToward.y = transform.position.y;
		
		Vector3 d = moveToward - transform.position;
		if (d.magnitude < .5) {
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
