/*
 * Handles 2D collisions for this object. A hit from an object tagged "Pig" plays the break clip,
 * hides that object's sprite and collider, and shows its first child and the fragment object
 * matching its name. A coroutine then hides the fragments, destroys the object, calls
 * GameManager.instance.GameOver and clears Pig.instance.isBallKnockedBottle. Any other hit plays
 * the bounce clip; a "Bird" hit also turns off its trail and stays silent once a fade-out has
 * begun.
 */
using UnityEngine;
using System.Collections;
using System;
using Assets.Scripts;

[RequireComponent(typeof(AudioSource))]
public class Destroy : MonoBehaviour
{
    public AudioClip ball_bounce;
    public AudioClip bottle_break;
    private AudioSource audioSource;

    public Boolean isTochedGround;
    public GameObject breakObj;
    public GameObject GreenFlagments;
    public GameObject BlueFlagments;
    public GameObject PinkFlagments;

    public float force = 50;
    public float radius = 5;
    public float upliftModifer = 5;

    // Use this for initialization
    private void Start()
    {
        // RequireComponent makes Unity add an AudioSource, so this lookup finds one.
        audioSource = GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Pig")
        {

            // Sound plays for any stored value other than 1, including the default 0 when the key
            // was never saved.
            if (UnityEngine.PlayerPrefs.GetInt("KnockDownBottleGameSound") != 1)
                audioSource.PlayOneShot(bottle_break, 1);
            isTochedGround = true;
            col.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            col.gameObject.transform.GetChild(0).transform.position = col.gameObject.transform.position;
            col.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            // Names other than Green, Blue or Pink match no case, so no fragments appear and no
            // coroutine starts; the object stays hidden with its collider off.
            switch(col.gameObject.name)
            {
                case "Green":
                    GreenFlagments.transform.position = col.gameObject.transform.position;
                    GreenFlagments.transform.gameObject.SetActive(true);
                    StartCoroutine(DestroyAfter(3.0f, col.gameObject,GreenFlagments));
                    break;
               case "Blue":
                    BlueFlagments.transform.position = col.gameObject.transform.position;
                    BlueFlagments.transform.gameObject.SetActive(true);
                    StartCoroutine(DestroyAfter(3.0f, col.gameObject, BlueFlagments));
                    break;
                case "Pink":
                    PinkFlagments.transform.position = col.gameObject.transform.position;
                    PinkFlagments.transform.gameObject.SetActive(true);
                    StartCoroutine(DestroyAfter(3.0f, col.gameObject, PinkFlagments));
                    break;
            }
        }
        else if (col.gameObject.tag == "Bird")
        {
            col.gameObject.GetComponent<TrailRenderer>().enabled = false;
            // Reads the static instance, which is whichever DestroyAfterSeconds last ran Start.
            if (!DestroyAfterSeconds.instance.isAddedFadeOut)
            {
                if (UnityEngine.PlayerPrefs.GetInt("KnockDownBottleGameSound") != 1)
                    audioSource.PlayOneShot(ball_bounce, 1);
            }
        }
		else 

        {
			if (UnityEngine.PlayerPrefs.GetInt("KnockDownBottleGameSound") != 1)
                audioSource.PlayOneShot(ball_bounce, 1);
        }
    }

	/// <summary>
	/// Hides the fragments before destroying the object, then ends the game and resets the pig
	/// flag.
	/// </summary>
	private IEnumerator DestroyAfter(float seconds, GameObject bottle,GameObject ParticleEffect)
	{
		yield return new WaitForSeconds(seconds);
        ParticleEffect.SetActive(false);
		Destroy(bottle);
        GameManager.instance.GameOver();
        Pig.instance.isBallKnockedBottle = false;
	}
}
