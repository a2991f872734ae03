/*
 * Holds the player's health, shrinks the health bar's x scale to the remaining fraction on each
 * hit and asks GameController for the lose dialog when health runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class Player : MonoBehaviour {


    public GameObject playerHealth;
    public float currentHealth;
    public float maxHealth;


  
   
    GameController gameController;
    void Start()
    {
        currentHealth = maxHealth;
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");
        gameController = controller.GetComponent<GameController>();
    }

    void Update()
    {
        
    }

   
    void PlayerHealthBar(float health) {
       

        playerHealth.transform.localScale = new Vector3(health, playerHealth.transform.localScale.y, playerHealth.transform.localScale.z);
       

    }

    public void PlayerHealthDamage(float damage)
    {


        // Damage below 1 is ignored; otherwise health falls by damage minus 1, so a hit of 4 costs
        // 3.
        damage--;

        if (damage < 0)
        {
            return;
        }

        currentHealth -= damage;
        if (currentHealth <= 0)
        {
          
            gameController.LoseDialog();

        }


        currentHealth -= 0.000001f;
        // The bar's x scale is the fraction left: 75 of 100 gives 0.75.
        PlayerHealthBar(currentHealth / maxHealth);


    }
}
