using UnityEngine;

/// <summary>
/// The mail box: where the top menu's back key leads from the mail screens. The singleton is set
/// in Awake and stays null until that runs.
/// </summary>
public class mgr_box : MonoBehaviour
{
	/// <summary>
	/// What the back key returns to from the review of a mail being sent (mgr_gui
	/// co__apply_top_menu__mail).
	/// </summary>
	public GameObject mail_send_box_review__target = null;

	static mgr_box m_singleton = null;
	public static mgr_box singleton { get { return m_singleton; } }

	void Awake()
	{
		m_singleton = this;
	}
}
