/*
 * Exercises gesture components: TBTap and TBLongPress each notify both their C# event and the
 * methods named OnTap or OnLongPress on the nested Listener on their GameObject, MoveToFinger
 * follows a drag, and ProgressBar draws in OnGUI. Listener records which component reached it.
 */
using UnityEngine;
using Xunit;

public class ToolboxTests : World
{
	class Listener : MonoBehaviour
	{
		public TBComponent got;

		/// <summary>
		/// Found by name on the same GameObject rather than subscribed to the event.
		/// </summary>
		void OnTap(TBTap source)
		{
			got = source;
		}

		void OnLongPress(TBLongPress source)
		{
			got = source;
		}
	}

	[Fact]
	public void TapOfItsCountReachesListenersAndMessage_OtherCountIsIgnored()
	{
		GameObject o = new GameObject("Tap");
		TBTap tap = o.AddComponent<TBTap>();
		Listener listener = o.AddComponent<Listener>();
		// With tapCount at 2, a one-tap raise returns false and reaches neither the event nor
		// Listener.
		tap.tapCount = 2;
		TBTap heard = null;
		tap.OnTap += source => heard = source;

		Assert.False(tap.RaiseTap(0, new Vector2(5, 6), 1));
		Assert.Null(heard);
		Assert.Null(listener.got);

		Assert.True(tap.RaiseTap(1, new Vector2(5, 6), 2));
		Assert.Same(tap, heard);
		Assert.Same(tap, listener.got);
		// Finger index and position are stored from the accepted raise.
		Assert.Equal(1, tap.FingerIndex);
		Assert.Equal(new Vector2(5, 6), tap.FingerPos);
	}

	[Fact]
	public void LongPressReachesListenersAndMessage()
	{
		GameObject o = new GameObject("Press");
		TBLongPress press = o.AddComponent<TBLongPress>();
		Listener listener = o.AddComponent<Listener>();
		TBLongPress heard = null;
		press.OnLongPress += source => heard = source;

		Assert.True(press.RaiseLongPress(0, new Vector2(7, 8)));
		Assert.Same(press, heard);
		Assert.Same(press, listener.got);
		Assert.Equal(new Vector2(7, 8), press.FingerPos);
	}

	[Fact]
	public void MoveToFingerGoesWhereTheFingerLands()
	{
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		// With the camera at z -10 and the follower at z 5, a drag at 460, 540 lies 100 right of
		// and 100 below 360, 640, and the follower lands at 100, -100 and keeps its z.
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject o = new GameObject("Follower");
		o.transform.position = new Vector3(0, 0, 5);
		o.AddComponent<MoveToFinger>();

		FingerGestures.Drag(new Vector2(460, 540));

		Assert.Equal(new Vector3(100, -100, 5), o.transform.position);
	}

	[Fact]
	public void ProgressBarDrawsItsTextureInItsFixedRectangle()
	{
		GameObject o = new GameObject("ProgressBar");
		ProgressBar bar = o.AddComponent<ProgressBar>();
		bar.t_ProgressBar = new Texture();

		// One frame runs the bar's drawing once.
		Host.Frame();

		KeyValuePairAssert(new Rect(0, 100, 720, 60), bar.t_ProgressBar);
	}

	/// <summary>
	/// Asserts that exactly one draw was recorded, with the given rectangle and the same texture.
	/// </summary>
	static void KeyValuePairAssert(Rect rect, Texture texture)
	{
		var draw = Assert.Single(GUI.Drawn);
		Assert.Equal(rect, draw.Key);
		Assert.Same(texture, draw.Value);
	}
}
