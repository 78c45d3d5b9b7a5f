// Stand-in for CN Controls' base class CNAbstractController, a third-party asset: written from its
// callers (CNTouchpad, CNThrowableTouchpad, BirdFlying), not the asset's code.
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
	private int fingerId;

	public event System.Action<Vector2> ControllerMovedEvent;

	public event System.Action FingerLiftedEvent;

	public Vector2 CurrentAxisValues { get; protected set; }

	public bool IsCurrentlyTweaking { get; protected set; }

	// The pad sits under a camera of its own.
	public Camera ParentCamera
	{
		get { return this.transform.parent.GetComponent<Camera>(); }
	}

	public float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? this.CurrentAxisValues.x : axisName == "Vertical" ? this.CurrentAxisValues.y : 0f;
	}

	// Follows the held finger: reset when it has lifted, else tweak to where it is now.
	protected bool TweakIfNeeded()
	{
		if (!this.IsCurrentlyTweaking)
		{
			return false;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId == this.fingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				this.TweakControl(touch.position);
				return true;
			}
		}
		this.ResetControlState();
		return true;
	}

	// Takes a touch that has just begun.
	protected bool IsTouchCaptured(out Touch capturedTouch)
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				this.fingerId = touch.fingerId;
				this.IsCurrentlyTweaking = true;
				capturedTouch = touch;
				return true;
			}
		}
		capturedTouch = default(Touch);
		return false;
	}

	protected abstract void TweakControl(Vector2 touchPosition);

	protected virtual void ResetControlState()
	{
		this.CurrentAxisValues = Vector2.zero;
		this.IsCurrentlyTweaking = false;
		this.OnFingerLifted();
	}

	protected void OnControllerMoved(Vector2 input)
	{
		if (this.ControllerMovedEvent != null)
		{
			this.ControllerMovedEvent(input);
		}
	}

	protected void OnFingerLifted()
	{
		if (this.FingerLiftedEvent != null)
		{
			this.FingerLiftedEvent();
		}
	}
}
