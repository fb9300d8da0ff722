/*
 * While Bloom is enabled, moves its threshold by 0.02 each frame, falling until it drops below 0.4
 * and rising until it passes 0.7. maxValue holds the current direction.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ValueLoops : MonoBehaviour
{
	void Start()
	{
		threshold = gameObject.GetComponent<Bloom>().bloomThreshold;
	}
	void Update()
	{
		if (gameObject.GetComponent<Bloom>().enabled)
		{
			if (maxValue)
			{
				threshold -= 0.02f;
				gameObject.GetComponent<Bloom>().bloomThreshold = threshold;
				if (threshold < 0.4f)
				{
					maxValue = false;
				}
			}
			else
			{
				threshold += 0.02f;
				gameObject.GetComponent<Bloom>().bloomThreshold = threshold;

				if (threshold > 0.7f)
				{
					maxValue = true;
				}
			}
		}
	}
	private float threshold;
	private bool maxValue;
}
