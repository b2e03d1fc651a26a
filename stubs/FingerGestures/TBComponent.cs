// Stand-in for FingerGestures' toolbox base class, written from what TBTap and TBLongPress call: the
// finger's index and position, the message and Send, and the listener delegate.
using UnityEngine;

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T source) where T : TBComponent;

	public class Message
	{
		public string methodName;

		public Message(string methodName)
		{
			this.methodName = methodName;
		}
	}

	public int FingerIndex { get; protected set; }
	public Vector2 FingerPos { get; protected set; }

	/// <summary>Sends the message to this component's own object, with the component as argument.</summary>
	protected void Send(Message message)
	{
		gameObject.SendMessage(message.methodName, this);
	}
}
