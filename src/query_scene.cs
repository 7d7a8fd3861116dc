/*
 * Callback that receives a scene_info value.
 */
using UnityEngine;

public delegate void query_scene(scene_info _info);
