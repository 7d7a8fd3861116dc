/*
 * Holds two NGUI UIWidget references set in the scene and exposes them through a static singleton
 * that Awake assigns.
 */
using UnityEngine;

public class mgr_gui_util : MonoBehaviour
{
	
	
	// ------------------------------------------------------
    #region 변수

    private static mgr_gui_util m_singleton;
	public UIWidget _container_widget_to_add_depth;
	public UIWidget _container_widget_to_adjust_depth;
    
    
    #endregion
    
    
    // ------------------------------------------------------
    #region 프로퍼티
    public static mgr_gui_util singleton { get { return m_singleton; } }
    
    #endregion
    
    // ------------------------------------------------------
    #region 함수
    // Use this for initialization
    void Awake()
    {
        m_singleton = this;
    }
    #endregion
}
