/*
 * Sets the assigned camera's orthographic size once at start to fit a 1280x720 reference; screens
 * narrower than 16:9 get a proportionally larger size.
 */
using UnityEngine;

public class ScalableCamera : MonoBehaviour 
{
	public Camera _camera;
	
	void Start () 
	{
		float _z_width = 1280f;
		float _z_height = 720f;
		int _z_level = 60;

		float _z_final_order = _z_width  / _z_height;
		float _z_screen_order = (float)Screen.width / (float)Screen.height;
		
		//가로사이즈가 기준일 경우	
		if(_z_screen_order >= _z_final_order)
		{
			_camera.orthographicSize 
				= _z_height / 4f / _z_level;
		}
			//세로 사이즈가 기준일 경우
		else
		{
			// For example, a 4:3 screen gives 1.778 / 1.333 = 1.333, so the size grows from
			// 720/4/60 = 3 to 4 and the reference width stays in view.
			float scale = _z_final_order / _z_screen_order;
			_camera.orthographicSize 
				= _z_height / 4f / _z_level * scale;
		}
	
	}
}
