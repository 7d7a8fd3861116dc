/*
 * Each frame, including in the editor, writes _renderQueue to the renderer's first material; once
 * play time since level load is above zero, the component destroys itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LV0_RQChanger : MonoBehaviour {
    public Material _mat;
    public int _renderQueue;

    public MeshRenderer _meshRender;

    void Update() {
        if (_meshRender != null) {
            _mat = _meshRender.materials[0];
        }

        if (_mat != null) {
            if (Time.timeSinceLevelLoad > 0 ) {
                Destroy(this);
            }
            else {
                _mat.renderQueue = _renderQueue;
            }
        }
    }
}
