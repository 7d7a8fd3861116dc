/*
 * Base for HUD elements; update_ui is a virtual no-op that subclasses override.
 */
using UnityEngine;

public class ui_hud : MonoBehaviour {

    public virtual void update_ui() {

    }
}
