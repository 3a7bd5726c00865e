using UnityEngine;

/// <summary>
/// The local player's life state. PlayManager sends SpawnPlayer by name to the object named
/// "GlobalPlayerHealth"; Die comes from Suicide and from WinGame.
/// </summary>
public class GlobalPlayerHealth : MonoBehaviour
{
	public static GlobalPlayerHealth instance;

	void Awake()
	{
		instance = this;
	}

	public void Die()
	{
		SetAlive(false);
	}

	public void SpawnPlayer()
	{
		SetAlive(true);
	}

	void SetAlive(bool alive)
	{
		GameManager.instance.playerIsAlive = alive;
	}
}
