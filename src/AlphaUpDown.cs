/*
 * Pulses the sprite's alpha between min and max forever. Start begins a fade down, and each fade
 * coroutine starts the other when its loop ends, stepping alpha by 0.01 every 0.01 seconds.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class AlphaUpDown : MonoBehaviour
{

	public float min;
	public   float max;
	// Use this for initialization
	void Start()
	{
		StartCoroutine(FadeAlphaDown ());
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	IEnumerator FadeAlphaUp()
	{
		for (float i = min; i< this.max; i += 0.01f)
		{
			// RGB is forced to white, so only the alpha changes.
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i);
			yield return new WaitForSeconds(.01f);
		}
		StartCoroutine(FadeAlphaDown());
	}
	IEnumerator FadeAlphaDown()
	{
		for (float i = max; i > this.min; i -= 0.01f)
		{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i);
			yield return new WaitForSeconds(.01f);
		}
		StartCoroutine(FadeAlphaUp());
	}
}
