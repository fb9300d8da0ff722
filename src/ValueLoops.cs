using UnityEngine;

/// <summary>
/// Moves the Bloom threshold back and forth by 0.02 per frame, only while Bloom is enabled. It
/// starts rising and turns after passing 0.7 or dropping below 0.4, about 15 frames per sweep.
/// </summary>
public class ValueLoops : MonoBehaviour
{
	void Start()
	{
		trash = gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThreshold;
	}
	void Update()
	{
		if (gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled)
		{
			if (maxValue)
			{
				trash -= 0.02f;
				gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThreshold = trash;
				if (trash < 0.4f)
				{
					maxValue = false;
				}
			}
			else
			{
				trash += 0.02f;
				gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThreshold = trash;

				if (trash > 0.7f)
				{
					maxValue = true;
				}
			}
		}
	}
	private float trash;
	private bool maxValue;
}
