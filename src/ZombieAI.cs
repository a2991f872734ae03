using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ZombieAI : MonoBehaviour {
	public string[] anims;
	GameObject playerTarget;
	GameController gameController;
	bool isDead;
	UnityEngine.AI.NavMeshAgent agent;

	void Start () {
		// Tag comparison is case-sensitive: the player carries "Player", as Enemy looks it up.
		playerTarget = GameObject.FindGameObjectWithTag("Player");
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		gameController = controller.GetComponent<GameController>();
	}

	void Update () {
		float distanceToPlayer = Vector3.Distance(playerTarget.transform.position, transform.position);
		// Sets the destination again every frame so the path follows the moving player.
		agent.SetDestination(playerTarget.transform.position);

		if (distanceToPlayer <= agent.stoppingDistance)
		{
			agent.velocity = Vector3.zero;
			agent.Stop();
			// While in range one Attack at a time is queued, 10 seconds later. Player subtracts 1,
			// so each Attack costs 2 health.
			if (!IsInvoking ("Attack")) {
				Invoke ("Attack", 10);
			}
		}else{
			agent.Resume();
			GetComponent<Animation>().CrossFade(anims[0], .1f);

		}
	
	}

    
	public void Attack(){
	
		playerTarget.GetComponent<Player>().PlayerHealthDamage(3);
		GetComponent<Animation>().CrossFade(anims[1], .1f);

  
		print ("attack");
	}
}
