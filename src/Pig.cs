/*
 * Shares one bool flag through a static instance set in Start.
 */
using UnityEngine;

namespace Assets.Scripts;

public class Pig : MonoBehaviour
{
	public static Pig instance;

	public bool isBallKnockedBottle;

	// Use this for initialization
	private void Start()
	{
		instance = this;
	}
}
