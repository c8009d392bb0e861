/*
 * Flies forward at 10 units per second and destroys itself on any trigger contact or after 4
 * seconds, so its range is about 40 units.
 */
using UnityEngine;

public class Projectile : MonoBehaviour 
{
	private PlayerHealth playerHealth;
	private float speed = 10;
	private float damage = 10;
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Damage goes to the PlayerHealth found in Start, not to a component on the collider
			// that was hit.
			playerHealth.ApplyDamage(damage);
		}
		
		Destroy(gameObject);
	}
	
	void Start () 
	{
		playerHealth = FindObjectOfType(typeof(PlayerHealth)) as PlayerHealth;
		Destroy(gameObject, 4);
	}

	void Update () 
	{
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		transform.position += fwd * speed * Time.deltaTime;
	}
}
