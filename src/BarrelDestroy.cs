/*
 * Subtracts each BarrelDamage amount from health, and once health falls below zero spawns the
 * explosion prefab, plays explosionSound there at volume 2 and destroys the barrel.
 */
using UnityEngine;

public class BarrelDestroy : MonoBehaviour {
    public int health;
    public AudioClip explosionSound;
    public Transform explosion;
    Quaternion randomRot;


    void Start()
    {

    }

    void Update()
    {
     
    }


    public void BarrelDamage(int damage)
    {
        health -= damage;
        // Strictly below zero: health 10 hit twice by 5 ends at 0 and the barrel survives.
        if (health < 0)
        {
            BarrelExplosion();
        }

    }


    void BarrelExplosion()
    {
        Instantiate(explosion, transform.position, transform.rotation);
        AudioSource.PlayClipAtPoint(explosionSound, transform.position, 2);
        Destroy(gameObject);
	}
}
