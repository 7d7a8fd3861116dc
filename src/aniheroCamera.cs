/*
 * Each frame while sync is set, the main camera moves to this object's position and the hero
 * camera copies its pose; on_end stops syncing and hands rendering to the hero camera.
 */
using UnityEngine;

public class aniheroCamera : MonoBehaviour {
    public GameObject obj_maincamera;
    public GameObject obj_herocamera;
    obj_container _obj_con;
    bool sync;
    // Use this for initialization
    void Start()
    {
        AnimationClip aClip = new AnimationClip();
    }

    // Update is called once per frame
    void Update()
    {
        if (sync)
        {
            obj_maincamera.transform.position = gameObject.transform.position;
            // This runs after the main camera has moved, so the hero camera gets this frame's
            // position rather than last frame's.
            obj_herocamera.transform.position = obj_maincamera.transform.position;
            obj_herocamera.transform.rotation = obj_maincamera.transform.rotation;
        }
    }

    public void on_end()
    {
        sync = false;
        obj_maincamera.GetComponent<Camera>().enabled=false;
        obj_herocamera.SetActive(true);
    }

    public void on_back()
    {
    }
}
