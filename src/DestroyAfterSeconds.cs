/*
 * Removes a thrown object tagged "Bird" in one of two ways: seven seconds after Start, or once it
 * has slowed, gained a SpriteFadeout and OnGameObjectHide sees its sprite fully transparent. Both
 * paths set the same two GameManager flags and call its StopCoroutine.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts;

public class DestroyAfterSeconds : MonoBehaviour
{

    private SpriteRenderer sr;
    public static DestroyAfterSeconds instance;

    public bool isAddedFadeOut = false;

    public void OnGameObjectHide()
    {
        if (gameObject != null)
         { 
            // All three conditions must hold, so calls made before the fade reaches alpha 0 do
            // nothing.
            if (sr.color.a == 0 && gameObject.tag == "Bird" && isAddedFadeOut)
            {
               Destroy(gameObject);

                GameManager.instance.isThrownBirdDestroyed = true;
                GameManager.instance.AnimateBirdToSlingshotAfterDelayComplete = true;

                GameManager.instance.StopCoroutine();
            }
         }

    }

    // Use this for initialization
    private void Start()
    {
        instance = this;

        // First check runs 3 seconds after Start, then again every 3 seconds.
        InvokeRepeating("FadeOutIfSlow", 3, 3);
        sr = gameObject.GetComponent<SpriteRenderer>();
        StartCoroutine(DestroyAfter(7.0f));
    }

	private IEnumerator DestroyAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (this.gameObject != null && this.gameObject.tag == "Bird")
		{
			Destroy(gameObject);

			GameManager.instance.isThrownBirdDestroyed = true;
			GameManager.instance.AnimateBirdToSlingshotAfterDelayComplete = true;


			GameManager.instance.StopCoroutine();
		}
	}
    public void FadeOutIfSlow()
    {

      	// Compares squared speed, so the threshold is in squared units; the flag ensures at most
      	// one SpriteFadeout is added.
      	if (gameObject.GetComponent<Rigidbody2D>().velocity.sqrMagnitude <= Constants.MinBallFadeVelocity &&!isAddedFadeOut)
          {
               gameObject.AddComponent<SpriteFadeout>();
               isAddedFadeOut = true;
           }
    
    }



}
