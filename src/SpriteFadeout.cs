using UnityEngine;
using System;
using System.Collections;

// Fades the ball out over about a second, then lets DestroyAfterSeconds remove it.
public class SpriteFadeout : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
		StartCoroutine(FadeOut());
	}

	private IEnumerator FadeOut()
	{
		var sr = GetComponent<SpriteRenderer>();
		var color = sr.color;
		while (color.a > 0)
		{
			yield return null;
			color.a = Math.Max(0, color.a - Time.deltaTime);
			sr.color = color;
		}
		GetComponent<DestroyAfterSeconds>().OnGameObjectHide();
	}
}
