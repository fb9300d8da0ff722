/*
 * Complete calls the method named MethodName on Receiver by message.
 */
using UnityEngine;

public class AnimationComplete : MonoBehaviour
{
	public GameObject Receiver;
	public string MethodName;

	public void Complete()
	{
		this.Receiver.SendMessage(this.MethodName);
	}
}
