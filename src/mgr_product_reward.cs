using UnityEngine;

/// <summary>
/// Keeps the latest product reward posted by the producing containers (util_container). The
/// singleton is set in Awake and stays null until that runs.
/// </summary>
public class mgr_product_reward : MonoBehaviour
{
	st_product_reward _product_info = null;

	static mgr_product_reward m_singleton = null;
	public static mgr_product_reward singleton { get { return m_singleton; } }

	void Awake()
	{
		m_singleton = this;
	}

	public void set_product_info(st_product_reward p_product_reward)
	{
		_product_info = p_product_reward;
	}
}
