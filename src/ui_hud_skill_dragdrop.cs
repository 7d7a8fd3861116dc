/*
 * Drag item for a skill HUD entry that marks a drag as active on itself and on the linked
 * ui_sel_avatar. On release it calls that avatar's on_apply_dragdrop, and then lets the NGUI base
 * class finish the start or release.
 */
using UnityEngine;

public class ui_hud_skill_dragdrop : UIDragDropItem {

    public ui_sel_avatar _sel_avatar = null;
    public bool _b_drag_drop = false;

    void Start () {
	
	}
	
	void Update () {
	    
	}

    protected override void OnDragDropStart()
    {
        _b_drag_drop = true;

        if( null != _sel_avatar)
        {
            _sel_avatar._b_dragdrop = true;
        }

        Debug.Log("------------------> OnDragDropStart");
        base.OnDragDropStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        _b_drag_drop = false;

        // The avatar applies the drop when released over nothing or over a ui_panel_hud_top_left
        // surface. Any other surface leaves it untouched, and the avatar's _b_dragdrop flag is not
        // cleared here.
        if (null != surface)
        {
            Debug.Log(string.Format("ui_hud_skill_dragdrop --------> {0} ", surface.name));
            ui_panel_hud_top_left _pl_left = surface.GetComponent<ui_panel_hud_top_left>();
            if (null != _pl_left && null != _sel_avatar  )
            {
                _sel_avatar.on_apply_dragdrop();
            }


        }
        else if( null != _sel_avatar )
        {
            _sel_avatar.on_apply_dragdrop();
        }

        base.OnDragDropRelease(surface);

     }

}
