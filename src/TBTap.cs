/*
 * Raises a tap through the event and the message only when the tap count it receives equals the
 * configured tapCount.
 */
using UnityEngine;


[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
    public int tapCount = 1;
    public Message message = new Message("OnTap");

    public event EventHandler<TBTap> OnTap;

	public bool RaiseTap( int fingerIndex, Vector2 fingerPos, int tapCount )
	{
		// With tapCount 2, a single tap returns false and leaves FingerIndex and FingerPos
		// unchanged.
		if( tapCount != this.tapCount )
			return false;

		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

        // relay to event listeners
        if (OnTap != null)
            OnTap(this);

		// and send message
        Send(message);

        return true;
	}
}
