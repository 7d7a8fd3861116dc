using UnityEngine;

public class obj_skill_camera : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs after every Update, so the HUD shows this frame's values; skipped while no GUI manager
    /// exists.
    /// </summary>
    void LateUpdate()
    {
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton.update_hud();
        }

    }
}
