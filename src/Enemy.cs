/*
 * Sends an enemy on its NavMesh agent to its cover point once the player comes within
 * playerDistanceDect. When the agent has nearly arrived, it halts, turns toward the player and
 * attacks at most once per attackDelay seconds. While moving it plays anims[0] and turns off any
 * WayPoint patrol; attacks play anims[1] and hurt the Player component.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public float playerDistanceDect;
    public float attackDelay;
    /// <summary>
    /// Static, so one write from GameController stops every enemy at once. Each enemy's Start and
    /// GameController.Resume set it back to true.
    /// </summary>
    public static bool shouldAttack;

    public Transform cover;

    public string[] anims;

  
    float lastAttack;
    
	GameController gameController;
    GameObject player;
    UnityEngine.AI.NavMeshAgent agent;
    bool chasePlayer = false;

  
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        shouldAttack = true;
        
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");
        gameController = controller.GetComponent<GameController>();

        player = GameObject.FindGameObjectWithTag("Player");
        shouldAttack = true;
       
    }

    void Update()
    {

      

        float distanceToPlayer = Vector3.Distance(player.transform.position, transform.position);

        // remainingDistance must be above 0: at exactly 0 this branch is skipped and the else-if
        // runs instead.
        if (agent.remainingDistance > 0 && agent.remainingDistance <= agent.stoppingDistance)
        {


            agent.enabled = true;
            if (agent.enabled == true)
            {
                agent.Stop();
                agent.velocity = Vector3.zero;
                Attack();
            }
            TurnFaceToPlayer();
        }


        else if (distanceToPlayer <= playerDistanceDect || chasePlayer == true)
        {

            agent.enabled = true;
            if (agent.enabled == true)
            {
                agent.Resume();
                agent.SetDestination(cover.position);
            }

            if (GetComponent<WayPoint>() != null)
            {
                GetComponent<WayPoint>().enabled = false;
            }
            GetComponent<Animation>().CrossFade(anims[0], .1f);

        }
        
    }


    void TurnFaceToPlayer()
    {
        // Slerp clamps its factor to 1, and deltaTime times 200 reaches 1 for any frame of 5 ms or
        // longer, so the turn is in practice instant.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), Time.deltaTime * 200);
    }

    void Attack()
    {
        if (!shouldAttack)
        {
            return;
        }
        if (Time.time > lastAttack + attackDelay)
        { 
            
            
                
                 GetComponent<Animation>().CrossFade(anims[1], .1f);
                 lastAttack = Time.time;
                 // Player subtracts 1 from each hit, so this costs 3 health.
                 player.gameObject.GetComponent<Player>().PlayerHealthDamage(4);
                 }

    }
}
