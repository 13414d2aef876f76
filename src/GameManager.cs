using UnityEngine;

namespace Assets.Scripts;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public bool isThrownBirdDestroyed;
	public bool AnimateBirdToSlingshotAfterDelayComplete;
	public bool isGameOver;

	// Use this for initialization
	private void Start()
	{
		instance = this;
	}

	// Called for each broken bottle: the first call ends the round.
	public void GameOver()
	{
		isGameOver = true;
	}

	public void StopCoroutine()
	{
		StopAllCoroutines();
	}
}
