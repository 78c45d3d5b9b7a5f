/*
 * Touchpad whose axis values keep coasting after release: ResetControlState lifts the finger
 * without clearing CurrentAxisValues, and Update shrinks them each frame.
 */
using UnityEngine;

public class CNThrowableTouchpad : CNTouchpad
{
    // Fields...
    [HideInInspector,SerializeField]
    private float _speedDecay = 0.9f;

    public float SpeedDecay
    {
        get { return _speedDecay; }
        set { _speedDecay = value; }
    }

    protected override void ResetControlState()
    {
        this.IsCurrentlyTweaking = false;
        this.OnFingerLifted();
    }

    protected override void Update()
    {
        base.Update();

        if (CurrentAxisValues.sqrMagnitude <= 0.001f)
        {
            this.CurrentAxisValues = Vector2.zero;
            return;
        }
        // With decay 0.9 a value of 1 needs 33 frames to fall under length 0.0316, the square root
        // of the 0.001 cutoff.
        this.CurrentAxisValues *= this.SpeedDecay;
        this.OnControllerMoved(this.CurrentAxisValues);
    }
}
