using UnityEngine;

public class EndGameManager : MonoBehaviour
{
	// Ends the game as ExitGame does
	public void PlayerKilled()
	{
		Application.Quit();
	}
}
