/*
 * Casts a ray forward every frame; when it hits an Enemy-tagged object, it enables the Enemy
 * component on every Enemy-tagged object that has a WayPoint, switching all patrollers over to
 * Enemy's chase logic.
 */
using UnityEngine;

public class BulletHit : MonoBehaviour {

    RaycastHit hit;
    Ray ray;

    void Start()
    {
		
    }

    void Update()
    {

        if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity))
        {

            if (hit.collider.gameObject.tag == "Enemy") { 
				
			GameObject[] objects= GameObject.FindGameObjectsWithTag("Enemy");
				for (int i = 0; i < objects.Length;i++){
					if (objects[i].GetComponent<WayPoint>() != null){
						objects[i].GetComponent<Enemy>().enabled=true;
						}
					}		
                                           
			}
		}
	}
}
