/*
 * Runs the lobby's top bar. Start hides the title and starts a coroutine that every half second
 * copies cash, coin and stamina from the web user info into labels. The shop and back buttons pass
 * their work on to mgr_gui and a query object.
 */
using UnityEngine;
using System.Collections;
using FenteRio;

public class ui_top_menu : MonoBehaviour
{
	public UILabel labelKey;
	public UILabel labelKeyTime;

	public UILabel labelGold;
	public UILabel labelCash;
	public UILabel labelStamina;
	public UILabel labelMemmory;
	public UILabel lbl_title;

	// 상점관련 레이어
	public GameObject _obj_shop_layout;

	// 이 메뉴의 붙일곳
	public GameObject obj_parent;

	public query_empty _query_exit;
	public UIButton button_back;

	void Awake()
	{
	}

	void Start()
	{
		if (lbl_title != null)
		{
			lbl_title.enabled = false;
		}

		StartCoroutine("RefreshData");
	}

	void Update()
	{
	}

	public void InitWithoutShopMenu()
	{
		_obj_shop_layout.SetActive( false );
	}

	public void restart()
	{
		// Starting a coroutine on an inactive object fails, so this returns instead.
		if ( gameObject.active == false )
			return;

		StartCoroutine("RefreshData");
	}

	// Refresh data
	IEnumerator RefreshData()
	{
		// bLoop is never set false, so the loop runs until the coroutine is stopped or the object
		// is deactivated.
		bool bLoop = true;
		float delayTime = 0.5f;
			
		mgr_gui.singleton.bRefresh = true;
		while (bLoop)
		{
			// "N0" adds group separators and drops decimals, for example 1234567 becomes 1,234,567
			// under an English culture. The gold label shows _coin.
			labelCash.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._cash);
			labelGold.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._coin);
			labelStamina.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._stamina);

			yield return new WaitForSeconds(delayTime);
		}

	}

	public void on_coin()
	{
		mgr_gui.singleton.request_lobby_shop_cash();
	}

	public void on_goid()
	{
	}

	public void on_key()
	{
	}

	public void on_exit()
	{
        Debug.Log("ui_top_menu : on_exit");
			
		if (_query_exit != null)
			_query_exit.Invoke ();
	}

	public Transform get_back_button_tranform()
	{
		if ( null == button_back )
			return null;

		return button_back.transform;
	}
}
