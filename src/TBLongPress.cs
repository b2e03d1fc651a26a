/*
 * Records the finger index and position, then notifies subscribers to the C# event and sends the
 * OnLongPress message. It always reports success.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
    public Message message = new Message("OnLongPress");

    public event EventHandler<TBLongPress> OnLongPress;

	public bool RaiseLongPress( int fingerIndex, Vector2 fingerPos )
	{
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

        // relay to event listeners
        if (OnLongPress != null)
            OnLongPress(this);

        // and send message
        Send(message);

		return true;
	}
}
