/*
 * Subtracts each HelicopterlDamage amount from health, and once health falls below zero spawns the
 * explosion, plays explosionSound at the spot, removes the helicopter and leaves a crash object
 * behind.
 */
using UnityEngine;

public class HelicopterDestroy : MonoBehaviour {
    public int health;
    public AudioClip explosionSound;
    public Transform explosion;
    Quaternion randomRot;
    public GameObject crash;
  

    void Start()
    {

    }

    void Update()
    {
     
    }


    public void HelicopterlDamage(int damage)
    {
        health -= damage;
        if (health < 0)
        {
            Explosion();
        }

    }


    void Explosion()
    {
        
        Instantiate(explosion, transform.position, transform.rotation);
        AudioSource.PlayClipAtPoint(explosionSound, transform.position, 2);
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so these lines still run; the crash copy
        // is removed 10 seconds later.
        GameObject crashTemp = Instantiate(crash, transform.position, Quaternion.identity);
        Destroy(crashTemp, 10);
	}
}
