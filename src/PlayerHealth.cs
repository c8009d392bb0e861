/*
 * Health starts at 100 and each ApplyDamage subtracts from it. Once health reaches 0 or below,
 * PlayerManager.Kill is called.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour 
{
	private PlayerManager playerManager;
	private float health = 100;
	
	public void ApplyDamage(float damage)
	{
		health -= damage;
		// Every later hit also calls Kill. For example, ten 10-point hits bring health to exactly
		// 0.
		if(health <= 0)
		{
			playerManager.Kill();
		}
	}
	
	void Start () 
	{
		playerManager = FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
	}
}
