using UnityEngine;

public class CNTouchpad : CNAbstractController
{
    [HideInInspector, SerializeField] 
    private bool _isAlwaysNormalized = true;



    public bool IsAlwaysNormalized
    {
        get { return _isAlwaysNormalized; }
        set { _isAlwaysNormalized = value; }
    }

    public Vector3 PreviousPosition { get; set; }

    protected virtual void Update()
    {
        // if there's nothing to tweak, then there's nothing to do
        if (this.TweakIfNeeded())
        {
            return;
        }

        // are we in any touches?
        Touch activeTouch;
        if (!this.IsTouchCaptured(out activeTouch))
        {
            return;
        }

        // get the current postion in world coordinates
        this.PreviousPosition = this.ParentCamera.ScreenToWorldPoint(activeTouch.position);
    }

    protected override void TweakControl(Vector2 touchPosition)
    {
        // get current position and figure out how much we need to move
        Vector3 currentPosition = this.ParentCamera.ScreenToWorldPoint(touchPosition);
        Vector3 diff = currentPosition - this.PreviousPosition;

        if (this.IsAlwaysNormalized)
        {
            // Normalizing makes every drag length 1, so only direction counts, and a zero-length
            // drag stays zero.
            diff.Normalize();
        }

        // set values and fire the event
        this.CurrentAxisValues = diff;
        this.OnControllerMoved(diff);
        // This is updated after the event, so the next delta is per frame and not from the touch
        // start.
        this.PreviousPosition = currentPosition;
    }
}
