/*
 * Rocks the object about z forever with a linear iTween ping-pong.
 */
using UnityEngine;

public class ButtonRotation : MonoBehaviour
{
	public float rotationValue = -20;
	public float time = 0.5f;
	private void Start()
	{
		// Turning first by minus rotationValue makes the default swing run from 20 to -20 degrees
		// when the object starts at zero.
		this.gameObject.transform.Rotate(new Vector3(0, 0, this.rotationValue * -1));
		iTween.RotateTo(this.gameObject, iTween.Hash("z", this.rotationValue, "time", this.time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	private void Update()
	{
	}
}
