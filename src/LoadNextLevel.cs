using UnityEngine;

public class LoadNextLevel : MonoBehaviour {
    public string _scene_name;
	// Use this for initialization
	void Start () {
        // Runs in Start, so the named scene replaces the current one as soon as this object
        // starts; the name must be in the build settings.
        Application.LoadLevel(_scene_name);
	}
}
