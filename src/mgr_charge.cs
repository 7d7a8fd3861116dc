/*
 * Wraps the Google and Apple in-app billing client behind a scene singleton. Initailize connects
 * once; when the service reports a connection, a catalog keyed by the platform's SKU is rebuilt
 * from the plugin settings, and the price, tax-price and currency-icon lookups read that catalog.
 * PurchaseById checks the catalog, subscribes a one-shot result handler and starts the purchase,
 * keeping the shop id and type for that handler. On success the handler credits the cash shop and,
 * on Google, consumes the SKU. Req_Consume inspects the first pending Google purchase and sets the
 * SKU that Consume uses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class mgr_charge : MonoBehaviour
{
	/// <summary>
	/// Set by Awake and reassign_instance; whichever instance calls either one last is the one
	/// returned.
	/// </summary>
	private static	mgr_charge	m_singleton	= null;
	/// <summary>
	/// Static guard so Initailize runs its body only once per process, even across instances;
	/// nothing here clears it.
	/// </summary>
	public  static	bool	_b_delay	= false;

	/// <summary>
	/// Shop id of the purchase in flight, stored after the purchase starts and reset to 0 when a
	/// successful result is handled.
	/// </summary>
	private ObscuredUInt 			_shop_id 						= 0;
	/// <summary>
	/// Read by the result handler to decide whether the cash shop is credited.
	/// </summary>
	private e_purchase_type 		_shop_type 						= e_purchase_type.cash_shop;

	private	ObscuredString			_hidden_id						= "0";
	public	bool					_b_inappLog						= false;

	/// <summary>
	/// First pending Google purchase found by Req_Consume.
	/// </summary>
	private GooglePurchaseTemplate 	_re_consume_info				= null;

	/// <summary>
	/// SKU passed to Consume; it holds "None" until a purchase result or Req_Consume sets it.
	/// </summary>
	public	string				_latest_purchase_sku				= "None";
	/// <summary>
	/// When true, Initailize logs an error and returns after the delay flag is already set, so a
	/// later call will not retry the connection.
	/// </summary>
	public  bool				_b_skip			= false;

	/// <summary>
	/// One catalog entry: _price is the store's localized string, _actual_price the raw price,
	/// _pay_code the currency code.
	/// </summary>
	public class					inapp_data{
		public string					_product_id;
		public string					_price;
		public string					_actual_price;
		public string					_pay_code;
	}

	List<UM_InAppProduct> 				inapp_product_list;
	/// <summary>
	/// Keyed by the Android SKU or iOS id, not by product id, and filled only in
	/// OnBillingConnectFinishedAction.
	/// </summary>
	Dictionary<string, inapp_data> 		_dic_charge_product	= new Dictionary<string, inapp_data>();

	public	e_market_type 			_e_market 				= e_market_type.GOOGLE;

	public const string 			CONSUMABLE_PRODUCT_ID 	= "cash1";

	public	static	mgr_charge	singleton{    get  { return m_singleton; }	}

	void OnDestroy () {
	} 

	void	Awake(){
		m_singleton				= this;
	}

	void	Update(){
	}

	public	void	reassign_instance(){
		m_singleton				= this;
	}

	/// <summary>
	/// Connects only for Google or Apple and only when the client is not already connected; the
	/// connection handler removes itself when it runs.
	/// </summary>
	public void Initailize () {
		if( _b_delay == true ) return;
		_b_delay = true;

		_b_inappLog	 = false;

		if(_b_skip == true){
			Debug.LogError("service_info.singleton.load() is Fail !!");
			return;
		}

		if(_e_market == e_market_type.GOOGLE || _e_market == e_market_type.APPLE){
			if( isInitialize() == false){
				Debug.Log("mgr_charge Initialized");
				UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
				UM_InAppPurchaseManager.Client.Connect();
				if (_b_inappLog == true) UM_ExampleStatusBar.text = "Connect billing...";
			}
		}
	}

	void OnApplicationQuit () {
	}

	public  bool		isInitialize () {
		if (UM_InAppPurchaseManager.Client.IsConnected == true) 
			return true;

		return false;
	}

	public	void		PurchaseById (ObscuredUInt p_shop_id, string  p_inappId, e_purchase_type p_type = e_purchase_type.cash_shop) {

		inapp_data _value = null;
		// The catalog must be built by a successful connection first; an unknown id, or a call
		// made before the connection, shows a message and starts nothing.
		if( _dic_charge_product.TryGetValue(p_inappId , out _value) == false){
			string _message	= string.Format("PurchaseById no data : inap id - {0}, Count : {1}" , p_inappId, _dic_charge_product.Count);
			mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,_message, e_ui_msg._e_ok);
			return;
		}

		if(_e_market == e_market_type.APPLE) mgr_gui.singleton.request_req_loading(60);

		if(_e_market == e_market_type.GOOGLE || _e_market == e_market_type.APPLE){
			// Subscribed for each purchase; the handler removes itself on the first result it
			// receives.
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase(_value._product_id);
		}

		mgr_ad_plugin.singleton.in_app_purchase();

		_shop_id 		= p_shop_id;
		_shop_type 		= p_type;

		Debug.Log("Start purchsing  - product : " + _value._product_id + ", shop : " + _shop_id);
	}

	/// <summary>
	/// Only Google consumes, using the SKU saved by the last result or by Req_Consume.
	/// </summary>
	public	void		Consume () {
		if(_e_market == e_market_type.GOOGLE) {
			UM_InAppPurchaseManager.Client.Consume(_latest_purchase_sku);

			Debug.Log("Start consume : cash1, sku : " + _latest_purchase_sku);
		}
	}
	
	public	void		Req_Consume(){
		if(_e_market == e_market_type.GOOGLE){
			// With no pending purchase, nothing changes; otherwise only the first purchase in the
			// inventory is examined.
			if( AndroidInAppPurchaseManager._Client.Inventory.Purchases.Count == 0){
				return ;
			}

			_re_consume_info = AndroidInAppPurchaseManager._Client.Inventory.Purchases[0];

			if(_re_consume_info == null){
				return ;
			}

			// Builds the same data/signature JSON as the purchase handler, but here it is only
			// logged.
			string _message       = MiniJSON.Json.Serialize(new Dictionary<string, object> 
				{ 
					{"data",_re_consume_info.OriginalJson},
					{"signature",_re_consume_info.Signature},
				});

			_latest_purchase_sku  = _re_consume_info.SKU;
			// The shop info lookup only decides which log line is written.
			info_shop	_inapp_info = FenteRio.web.singleton._db_basis_info._shop_basis_info.get_inapp_shop_info(_latest_purchase_sku);
			if(_inapp_info != null){
				Debug.Log(string.Format("*************** Req_Consume shop - info_shop : {0} {1}" , _inapp_info.info_id , _latest_purchase_sku ));
			} else {
				Debug.LogError(string.Format("*************** Req_Consume shop - info_shop is null : {0}" , _latest_purchase_sku ));
			}
			
			Debug.Log(string.Format("Req_Consume : {0}" , _message));
		}
	}

	private	void	OnConsumeFinished(UM_PurchaseResult result){
		// Writes nothing unless _b_inappLog is true.
		if (_b_inappLog == false) return;

		if(result.isSuccess) {
			Debug.Log ("Product " + result.product.id + " purchase Success");
		} else {
			Debug.Log ("Product " + result.product.id + " purchase Failed");
		}
	}
	
	private	void	OnPurchaseFinished(UM_PurchaseResult result){ 
		if(result.isSuccess) {
			if (_b_inappLog == true) Debug.Log("Product " + result.product.id + " purchase Success");
		} else {
			if (_b_inappLog == true) Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}

	private	void	OnConnectFinished(UM_BillingConnectionResult result){
		if(result.isSuccess) {
			if (_b_inappLog == true) Debug.Log("Billing init Success");
		} else {
			if (_b_inappLog == true) {
				string _message	= string.Format("Billing init Failed : {0}" , result.message);
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,_message, e_ui_msg._e_ok);
			}
		}
	}

	private	void	OnPurchaseFlowFinishedAction(UM_PurchaseResult result){
		// Runs for both success and failure.
		mgr_gui.singleton.web_pause_stop();

		// Removing itself makes this handler one-shot for each PurchaseById call.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		if(result.isSuccess) {
			Debug.Log ("Product " + result.product.id + " purchase Success");

			Dictionary<string, object> _info = new Dictionary<string, object> ();

			if (_e_market == e_market_type.GOOGLE) {
				_info.Add ("data", result.Google_PurchaseInfo.OriginalJson);
				_info.Add ("signature", result.Google_PurchaseInfo.Signature);

				string _message = MiniJSON.Json.Serialize (_info);

				_latest_purchase_sku 	= result.Google_PurchaseInfo.SKU;

				// iap value; once credited, the purchase is consumed so the product can be bought again
				if (_shop_type == e_purchase_type.cash_shop && mgr_gui.singleton._pl_shop_cash != null) {
					mgr_gui.singleton._pl_shop_cash._unit_cash.Complete_Buy ();
					Consume ();
				}


				// Reset after every successful Google result, whether or not the cash shop was
				// credited.
				_shop_id 				= 0;

				Debug.Log ("InAppPurchaseManager.OnPurchaseFlowFinishedAction() : " + _message);
			} else if (_e_market == e_market_type.APPLE) {
				// The Apple path credits the cash shop but does not call Consume.
				string _message = MiniJSON.Json.Serialize (result.IOS_PurchaseInfo.Receipt);

				// iap value
				if (_shop_type == e_purchase_type.cash_shop && mgr_gui.singleton._pl_shop_cash != null) {
					mgr_gui.singleton._pl_shop_cash._unit_cash.Complete_Buy ();
				}

				_latest_purchase_sku 	= result.IOS_PurchaseInfo.ProductIdentifier;
				_shop_id 				= 0;

				Debug.Log ("InAppPurchaseManager.OnPurchaseFlowFinishedAction() : " + _message);
			}
		} else {
			Debug.Log ("Product " + result.product.id + " purchase Failed");

			// On failure, the ad plugin is told the purchase was abandoned.
			mgr_ad_plugin.singleton.abandon_in_app_purchase();
        }
	}

	private	void	OnBillingConnectFinishedAction(UM_BillingConnectionResult result){

		// Unsubscribed on the first result, so a later Initailize attempt would need to subscribe
		// again.
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

		if(result.isSuccess) {
			Debug.Log ("OnBillingConnectFinishedAction : Connected");
			if (_b_inappLog == true) UM_ExampleStatusBar.text = "Connected";

			inapp_product_list	= UltimateMobileSettings.Instance.InAppProducts;

			// A null or empty settings list leaves the previous catalog in place; a non-empty list
			// clears it first.
			if( inapp_product_list != null && 0 < inapp_product_list.Count){
				_dic_charge_product.Clear();

				foreach(UM_InAppProduct _product in inapp_product_list){
					inapp_data _data = new inapp_data();

					_data._product_id	=  _product.id; 
					_data._price		= _product.LocalizedPrice;
					_data._actual_price	= _product.ActualPrice;
					_data._pay_code		= _product.CurrencyCode;

					Debug.Log(string.Format("Editor : [ ID :{0}, price:{1}, {2}, {3}], {4}  ||| " , _product.id, _product.ActualPrice, _product.LocalizedPrice,_product.ActualPrice,_product.AndroidTemplate.OriginalJson)); 

					string _id	= get_SKU_ID(_product);
					// Outside Android and iPhone, get_SKU_ID returns empty, so the first product
					// ends the loop with an error message and leaves the catalog holding only the
					// entries added before it.
					if( _id != string.Empty ){
						Debug.Log(string.Format("Editor : [ SKU_ID :{0}" , get_SKU_ID(_product)));
						_dic_charge_product.Add(get_SKU_ID(_product), _data );	
					}else{
						string _message	= string.Format("InApp Error SKU_ID is NULL! : ID {0}" , _product.id );
						mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal,_message, e_ui_msg._e_ok);
						return;
					} 
				}

				Debug.Log("InAppPurchaseManager.OnBillingConnectFinishedAction() : " + string.Format("charge_product count : {0}" , _dic_charge_product.Count));
			}
		} else {
			Debug.Log("OnBillingConnectFinishedAction : Failed to connect");
			if (_b_inappLog == true) UM_ExampleStatusBar.text = "Failed to connect";
		}

	}

	/// <summary>
	/// Under a Korean system language, returns the actual price prefixed with a backslash
	/// character; other languages get the localized string. An id not in the catalog gives an empty
	/// string.
	/// </summary>
	public	string	get_charge_price(string p_product_id){
		inapp_data _data = null;
		if( _dic_charge_product.ContainsKey(p_product_id) && _dic_charge_product.TryGetValue(p_product_id , out _data) == true){
			if( Application.systemLanguage == SystemLanguage.Korean) {
				return string.Format( "\\{0:N0}",_data._actual_price);
			}
			return	_data._price;
		}

		return	string.Empty;
	}

	public	string	get_charge_taxprice(string p_product_id){
		inapp_data _data = null;
		if( _dic_charge_product.ContainsKey(p_product_id) && _dic_charge_product.TryGetValue(p_product_id , out _data) == true){
			return	_data._actual_price;
		}

		return	string.Empty;
	}

	/// <summary>
	/// An id not in the catalog keeps the won icon; KRW gives the won icon, SGD keeps the won icon,
	/// and every other code, including USD, gives the dollar icon.
	/// </summary>
	public	string	getCostImage(string p_product_id){
		string	_res		= "sp_cashwon_icon";
		inapp_data _data = null;
		if( _dic_charge_product.ContainsKey(p_product_id) && _dic_charge_product.TryGetValue(p_product_id , out _data) == true){
			Debug.Log("pay :" + _data._pay_code);
			switch(_data._pay_code){
			case "KRW":	_res		= "sp_cashwon_icon" ;	break;
			case "SGD":	break;
			case "IAP-G-GLOBAL":
			case "USD":	_res		= "dollar_icon" 	;	break;

			default: _res			= "dollar_icon" ; break;
			}

		}
		return	_res;
	}

	/// <summary>
	/// Chooses the Android SKU or the iOS id by the running platform; any other platform, including
	/// the editor, gets an empty string.
	/// </summary>
	public	string	get_SKU_ID(UM_InAppProduct product){
		switch (Application.platform) {
		case RuntimePlatform.Android:
			return	product.AndroidTemplate.SKU;
		case RuntimePlatform.IPhonePlayer:
			return	product.IOSTemplate.Id;
		default:
			break;
		}

		return string.Empty;
	}

	/// <summary>
	/// Any market other than Apple reports "GOOGLE".
	/// </summary>
	public	string	get_markettype(){
		if(_e_market == e_market_type.GOOGLE){
			return "GOOGLE";
		} else if(_e_market == e_market_type.APPLE){
			return "APPLE";
		}
		return "GOOGLE";
	}
}
