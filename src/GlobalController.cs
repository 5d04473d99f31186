using UnityEngine;

/// <summary>
/// State kept across the game's scenes: coins and the offline high score.
/// </summary>
public class GlobalController : MonoBehaviour
{
	private void Awake()
	{
		GlobalController.instance = this;
	}

	public void UpdateCoins(int amount)
	{
		this.coins += amount;
	}

	public static GlobalController instance;

	public int coins;

	public int offlineHighScore;
}
