/*
 * Kill disables the player's arms and legs, then notifies the EndGameManager. All references are
 * found across the scene in Start.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour 
{
	private RobotArm[] arms;
	private PlayerLegs legs;
	private EndGameManager endGameManager;

	public void Kill()
	{
		DisablePlayer();
		endGameManager.PlayerKilled();
	}

	public void DisablePlayer() {
		foreach(RobotArm arm in arms)
		{
			// Drop runs while the arm component is still enabled, before it is switched off.
			arm.Drop();
			arm.enabled = false;
		}
		legs.SetPlayerControl(false);
	}
	
	void Start () 
	{
		// Collects every RobotArm in the scene, not only this object's children.
		arms = FindObjectsOfType(typeof(RobotArm)) as RobotArm[];
		legs = FindObjectOfType(typeof(PlayerLegs)) as PlayerLegs;
		endGameManager = FindObjectOfType(typeof(EndGameManager)) as EndGameManager;
	}
}
