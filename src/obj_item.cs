/*
 * Holds an item's attachment data and helpers that rebind skinned meshes to another skeleton by
 * bone name, turn the object about its own vertical axis, and play clips on its Animation
 * component. recalc_smr_bones rebinds a renderer in place against a target hierarchy.
 * copy_srm_to_p_target moves mesh, materials and bone bindings onto a target's own renderer,
 * resolving bones in a skin hierarchy. All of the beat and beaten rotation methods read and write
 * this transform's localRotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class obj_item : MonoBehaviour
{
    public e_item_chg_type _e_change;

    // 장비의 배열정보
    public GameObject _attach;
    public int[] _dummy;
    public GameObject[] _items;
    public Animation _animation;

    /// <summary>
    /// Hidden from the Inspector and read by index through get_dummy.
    /// </summary>
    [HideInInspector]  public List<GameObject> _lst_dummy = new List<GameObject>();

    public Vector3 pos_item;
    public Vector3 rot_item;
    public Vector3 scale_item;

    // Use this for initialization
    void Start() 
    {
	
	}
	
	// Update is called once per frame
	void Update() 
    {
	
    }


    public GameObject get_dummy(int p_idx)
    {
        // Returns null for an empty list or for an index at or past the end, so with three dummies
        // p_idx 3 gives null.
        if (_lst_dummy.Count <= 0 || p_idx >= _lst_dummy.Count)
        {
            return null;
        }

        return _lst_dummy[p_idx];
    }

    public void change_item(obj_item p_item)
    {
        // Only the change type is copied from p_item.
        _e_change = p_item._e_change;
           
    }

    /// <summary>
    /// Maps each bone of p_renderer to the child with the same name under p_target, found through
    /// mgr_obj.find_child. Bones with no match stay null in the new array. A null source bone
    /// returns false before anything is assigned, so a false result leaves the renderer untouched.
    /// </summary>
    public bool recalc_smr_bones(SkinnedMeshRenderer p_renderer, GameObject p_target)
    {
        if (null == p_renderer || null == p_target)
        {
            Debug.Log("recalc_smr_bones : null == p_renderer || null == p_target");
            return false;
        }

        Transform[] newRendererBone = new Transform[p_renderer.bones.Length];

        for (int i = 0; i < p_renderer.bones.Length; ++i)
        {
            if (p_renderer.bones.Length <= i)
            {
                Debug.Log("error recalc_smr_bones bone  : p_renderer.bones.Length <= bone");
                return false;
            }

            if (null == p_renderer.bones[i])
            {
                return false;
            }

            GameObject l_tar = mgr_obj.find_child(p_target, p_renderer.bones[i].name);
            if (l_tar)
            {
                newRendererBone[i] = l_tar.transform;
            }
        }

        p_renderer.bones = newRendererBone;
        //recalc
        p_renderer.sharedMesh.RecalculateBounds();

        return true;
    }

    /// <summary>
    /// Gives p_target's SkinnedMeshRenderer the item's mesh and materials. It then binds each item
    /// bone to the first Transform with the same name under p_skin, and GetComponentsInChildren
    /// includes p_skin itself in that search.
    /// </summary>
    public void copy_srm_to_p_target(SkinnedMeshRenderer p_renderer, GameObject p_target, GameObject p_skin)
    {
        SkinnedMeshRenderer target_renderer = p_target.GetComponent<SkinnedMeshRenderer>();

        //copy mesh/material to target from item
        target_renderer.sharedMesh = p_renderer.sharedMesh;
        target_renderer.sharedMaterials = p_renderer.sharedMaterials;       

        Transform[] newRendererBone = new Transform[p_renderer.bones.Length];

        for (int i = 0; i < p_renderer.bones.Length; ++i)
        {
            Transform target_bone = null;

            // find in skin gameobject
            foreach (Transform l_transform in p_skin.GetComponentsInChildren(typeof(Transform)))
            {
                if (l_transform.name == p_renderer.bones[i].name)
                {
                    target_bone = l_transform.transform;
                    break;
                }
            }

            // When this throws, the mesh and materials have already been replaced, but the bone
            // array has not.
            if (target_bone == null)
            {
                // recalc failed
                throw new System.Exception("Bone not found: " + p_renderer.bones[i].name);
            }

            newRendererBone[i] = target_bone;
        }
        target_renderer.bones = newRendererBone;
    }

    void OnTriggerEnter(Collider other)
    {
    }

    // over ride skin 
    void set_beat_skin_localrotation(Quaternion p_rot)
    {
        set_beaten_skin_localrotation(p_rot);
    }
    
    Quaternion get_beat_skin_localrotation()
    {
        return get_beaten_skin_localrotation();
    }
    /// <summary>
    /// Right-multiplying turns about the object's own up axis; from identity, p_degree 90 gives a
    /// 90 degree yaw.
    /// </summary>
    public void rotate_portrait(float p_degree)
    {
        Quaternion ld_rotate = Quaternion.Euler(0, p_degree, 0);
        Quaternion ld_curr = get_beat_skin_localrotation() * ld_rotate;
        set_beat_skin_localrotation(ld_curr);

        Debug.Log("Rotate " + ld_curr);
    }

    public void set_beaten_skin_localrotation(Quaternion p_local_rotaion)
    {
        transform.localRotation = p_local_rotaion;
    }

    public Quaternion get_beaten_skin_localrotation()
    {
        return transform.localRotation;
    }

    /// <summary>
    /// Returns false only when there is no Animation component. The clip's speed and wrap mode are
    /// set before playing so the crossfade uses them. Rewind resets every state. PlayNow starts the
    /// 0.3 s fade at once instead of waiting behind queued clips.
    /// </summary>
    public bool play_ani(string p_clip_name, WrapMode p_mode, float p_speed)
    {
        if (null == _animation)
        {
            return false;
        }


        _animation[p_clip_name].speed = p_speed;
        _animation[p_clip_name].wrapMode = p_mode;

        _animation.Rewind();
        _animation.CrossFadeQueued(p_clip_name, 0.3f, QueueMode.PlayNow);

        return true;
    }

    public void stop_ani(string p_clip_name)
    {
        if (null == _animation)
        {
            return;
        }
        _animation.Stop(p_clip_name);
    }
}
