/*
 * Keeps an NGUI button's pressed color while it is held. Hover and drag events are ignored in the
 * pressed state, and on release the component picks hover or normal from the current input scheme
 * instead of using the base press handling.
 */
using UnityEngine;

/// <summary>
/// Only changes the color of the widget if the specified condition is satisfied.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Color (Input Toggle)")]
public class UIButtonColor_Toggle : UIButtonColor
{
    /// <summary>
    /// While the button is held, pointer movement must not replace the pressed color. OnDragOver
    /// and OnDragOut use the same guard.
    /// </summary>
    protected override void OnHover(bool isOver)
    {
        if (mState == State.Pressed)
            return;

        base.OnHover(isOver);
    }

    /// <summary>
    /// Play the appropriate tween.
    /// </summary>
    
    protected override void OnDragOver() 
    {
        if (mState == State.Pressed)
            return;

        base.OnDragOver();
    }

    /// <summary>
    /// Play the appropriate tween.
    /// </summary>
    
    protected override void OnDragOut() 
    {
        if (mState == State.Pressed)
            return;

        base.OnDragOut();
    }

    /// <summary>
    /// Replaces the base press logic and never calls it. Nothing happens when the button is
    /// disabled or has no tween target.
    /// </summary>
    protected override void OnPress(bool isPressed)
    {
        if (isEnabled)
        {
            if (!mInitDone)
                OnInit();

            if (tweenTarget != null)
            {
                if (isPressed)
                {
                    SetState(State.Pressed, false);
                }
                else if (UICamera.currentTouch != null && UICamera.currentTouch.current == gameObject && UICamera.currentScheme == UICamera.ControlScheme.Controller)
                {
                    // A controller release over this object returns to hover. A mouse release also
                    // needs the pointer to still be hovering here; otherwise the state falls back
                    // to normal.
                    SetState(State.Hover, false);
                }
                else if (UICamera.currentTouch != null && UICamera.currentTouch.current == gameObject && UICamera.currentScheme == UICamera.ControlScheme.Mouse && UICamera.hoveredObject == gameObject)
                {
                    SetState(State.Hover, false);
                }
                else
                {
                    SetState(State.Normal, false);
                }
            }
        }
    }
}
