/*
 * Wraps two rewarded-video services, AdMob and Unity Ads, in one MonoBehaviour that Awake
 * publishes as a static singleton. Start calls connect and then init_ads, which initializes Unity
 * Ads and then AdMob. init_addmob attaches the AdMob event handlers and starts a coroutine that
 * asks for an ad every 40 seconds while none is loaded or pending. Callers pass an
 * Action<ShowResult> to show_admob or request_unity_ads_by_callback and get Finished, Skipped or
 * Failed back. AdMob results go through the shared _admob_result field, which each handler clears
 * after one call.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class mgr_ad_plugin : MonoBehaviour
{	public string	_admob_android_appid 		= "YOUR_ADMOB_ANDROID_APP_ID";
	public string	_admob_iphone_appid 		= "YOUR_ADMOB_IPHONE_APP_ID";

	public string	_admob_android_adid 		= "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
	public string	_admob_iphone_adid 			= "YOUR_ADMOB_IPHONE_AD_UNIT_ID";

	/// <summary>
	/// Stays empty until init_addmob copies the Android ad unit id into it, and every AdMob LoadAd
	/// call in this class uses it.
	/// </summary>
	private string	_admob_Unitid				= string.Empty;

	private RewardBasedVideoAd 					_reward_based_video;
	/// <summary>
	/// Holds the caller's callback for the current AdMob ad, one at a time. A new show_admob or
	/// request_admob_by_callback call replaces it without invoking the previous one.
	/// </summary>
	private System.Action<ShowResult> 			_admob_result;

	/// <summary>
	/// True from request_admob_Load until the loaded or failed-to-load handler clears it. While it
	/// is set, the polling loop and show_admob do nothing.
	/// </summary>
	private bool		_is_request				= false;
	/// <summary>
	/// Set by the loaded event and cleared by the rewarded and closed events, so an ad is shown at
	/// most once per load.
	/// </summary>
	private bool		_is_Loaded				= false;
	private bool		_b_show					= false;
	[HideInInspector]
	public	bool		_b_tapjoy			= false;
    [HideInInspector]
    public  bool        _b_tnk				= false;
    [HideInInspector]
    public  bool        _b_cashslide		= false;
    [HideInInspector]
    public  bool        _b_partytrack		= false;

    /// <summary>
    /// Chooses which _lst_info entry Awake passes to _info.set. The value _none skips that lookup.
    /// </summary>
    public e_ad_info			_e_publisher = e_ad_info._gurum;
	/// <summary>
	/// The last instance to run Awake, or to call reassign_instance, is the one singleton returns.
	/// </summary>
	private	static	mgr_ad_plugin m_singleton = null;
	public	List<info_ad>		_lst_info	= new List<info_ad>();

	public	bool	_init		= false;
	public	bool	_connect	= false;

	public info_ad  _info;
	public	static	mgr_ad_plugin 	singleton{    get  { return m_singleton; }	              }

	private string gameId = "YOUR_UNITY_ADS_IPHONE_GAME_ID"; 
	public  string unityad_android_gameId = "YOUR_UNITY_ADS_ANDROID_GAME_ID"; 
	public  string unityad_iphone_gameId = "YOUR_UNITY_ADS_IPHONE_GAME_ID"; 

	/// <summary>
	/// Drives both providers: it registers the device as an AdMob test device and is passed as the
	/// test flag to Advertisement.Initialize.
	/// </summary>
	public	bool	_b_test_unity_ads_mode = true; 
	/// <summary>
	/// The same placement is used both to check readiness and to show Unity Ads.
	/// </summary>
	public string placementId = "rewardedVideo";

	public		void		init_addmob(){
		MobileAds.Initialize(_admob_android_appid);
		_admob_Unitid = _admob_android_adid;

		Debug.Log("admob Initialize : " + _admob_android_appid);

		// Get singleton reward based video ad reference.
		this._reward_based_video 	= RewardBasedVideoAd.Instance;
		// Called when an ad request has successfully loaded.
		this._reward_based_video.OnAdLoaded 						+= this.HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this._reward_based_video.OnAdFailedToLoad 					+= this.HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this._reward_based_video.OnAdOpening 						+= this.HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this._reward_based_video.OnAdStarted 						+= this.HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this._reward_based_video.OnAdRewarded 						+= this.HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this._reward_based_video.OnAdClosed 						+= this.HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this._reward_based_video.OnAdLeavingApplication 			+= this.HandleRewardBasedVideoLeftApplication;

		// Started by name, so it depends on the method being called exactly Loading. It starts
		// after the handlers are attached, so the first load's events are not missed.
		StartCoroutine("Loading");
	}

	/// <summary>
	/// The first pass requests an ad at once, and later passes follow every 40 seconds. For
	/// example, a load that fails at 5 s clears _is_request, and the next request goes out at the
	/// 40 s tick.
	/// </summary>
	IEnumerator	Loading(){
		bool bLoop = true;

		// bLoop never changes, so the loop runs until the coroutine is stopped or the object is
		// disabled or destroyed.
		do{
			if(_is_Loaded == false &&_is_request == false){
				request_admob_Load();
				Debug.Log("---------------------------- request_admob_Load");
			}

			yield return new WaitForSeconds(40f);
		}while(bLoop);
	}

	private	void		request_admob_Load(){
		// Set before LoadAd so the polling loop does not send a second request before a loaded or
		// failed event arrives.
		_is_request = true;

		string _id = FenteRio.util.get_device_id() ;
		AdRequest.Builder _builder = new AdRequest.Builder();
		// Registers the id from get_device_id as a test device only when test mode is on.
		if(_b_test_unity_ads_mode == true) _builder.AddTestDevice(_id);
		AdRequest request = _builder.Build();
		this._reward_based_video.LoadAd(request, 		_admob_Unitid);

		Debug.Log(string.Format("admob LoadAd : {0}, {1}",  _id, _admob_Unitid));
	}

	// ad callback
	public		void		show_admob(System.Action<ShowResult> p_callback){
		// If the ad is not loaded or a request is still pending, the callback is neither stored
		// nor called, so the caller hears nothing.
		if(_is_Loaded == true&&_is_request==false){
			// Stored before Show because the rewarded and closed events read it to report the
			// result.
			_admob_result = p_callback;
			this._reward_based_video.Show();
		}
	}

	/// <summary>
	/// Unlike request_admob_Load, this does not set _is_request and does not call Show. The
	/// callback fires with Failed if the load fails, or later through the rewarded or closed events
	/// once the ad is shown.
	/// </summary>
	public	void	request_admob_by_callback(System.Action<ShowResult> p_callback){
		_admob_result = p_callback;
		string _id = FenteRio.util.get_device_id() ;
		AdRequest.Builder _builder = new AdRequest.Builder();
		if(_b_test_unity_ads_mode == true) _builder.AddTestDevice(_id);
		AdRequest request = _builder.Build();
		this._reward_based_video.LoadAd(request, _admob_Unitid);

		Debug.Log(string.Format("admob LoadAd : {0}, {1}",  _id, _admob_Unitid));
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
        {
		_is_Loaded 				= true;
		// Clearing this together with setting _is_Loaded lets show_admob go ahead.
		_is_request				= false;
            MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
        }

        public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
		// Only _is_request is cleared, so the next 40 s tick of Loading tries again.
		_is_request				= false;
		if(_admob_result != null){
			// Reports the failure once and then drops the callback so later events do not report
			// it again.
			_admob_result(ShowResult.Failed);
			_admob_result = null;
		}
        }

        public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
        {
            
        }

        public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
        {
            
        }

        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
		// Marks the ad as used before reporting, so a show_admob call made from the callback is
		// ignored.
		_is_Loaded 				= false;
		// If the rewarded event has already taken the callback, it is null here and Skipped is not
		// sent. A full watch then gives Finished only, and an early close gives Skipped.
		if(_admob_result != null){
			_admob_result(ShowResult.Skipped);
			_admob_result = null;
		}
		// Asks for the next ad at once instead of waiting for the next polling tick.
		request_admob_Load();
        }

        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
		// Reports Finished and clears the callback, so the closed event that follows skips its
		// Skipped report.
		if(_admob_result != null){
			_admob_result(ShowResult.Finished);
			_admob_result = null;
		}
		_is_Loaded 				= false;
        }

        public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
        {
         
        }

	void	Awake(){
		// Set before the _none early return, so the singleton is available whichever publisher is
		// chosen.
		m_singleton				= this;

		if( _e_publisher == e_ad_info._none)	return;

		// The first entry with a matching publisher is used and later duplicates are ignored. If
		// nothing matches, _info is left unchanged.
		for(int i= 0 ; i < _lst_info.Count ; i ++){
			if( _lst_info[i]._e_publisher == _e_publisher) {
				_info.set(_e_publisher, _lst_info[i]);
				break;
			}
		}
	}
	public	void	reassign_instance(){
		// Lets a given instance take back the static reference after another instance's Awake has
		// replaced it.
		m_singleton				= this;
	}

	void	Start () {
		// connect runs before any ad service is initialized.
		connect();
		init_ads();
	}

	public void	init_ads () {
		// Unity Ads is initialized before AdMob, and init_addmob also starts the polling
		// coroutine.
		init_unity_ads();

		init_addmob();
	}

	public	void		connect(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }
 
	public	void	app_launch(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	set_user(string p_id){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
            
        }
        if (_b_tnk==true){
            
        }
        if (_b_partytrack==true){

        }
    }

	public	void	app_close(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	main_menu(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	pause(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	stage_open(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	stage_complete(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk == true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	stage_failed(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk == true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	level_up(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk == true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	store_open(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk == true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	in_app_purchase(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
     
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	abandon_in_app_purchase(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	Sign_Up_Complete(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk ==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	User_High_Score(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	Out_of_Goods(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	Out_of_Energy(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        
        }
        if (_b_tnk==true){
       }
       if (_b_partytrack==true){
       }
    }

	public	void	Insufficient_Currency(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	Finished_Tutorial(){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	set_user_level(int p_lvl){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk ==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	set_user_friend_count(int p_val){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	set_user_cohort_variable(int p_index , string p_value){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	// 인앱결제  통계
	public	void	track_purchase_in_store(string productId, string currencyCode, double productPrice, string campaignId){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }
	public	void	track_purchase_in_apple_appstore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	track_purchase_in_google_playstore(string skuDetails, string purchaseData, string dataSignature, string campaignId){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	send_event(string category, string name, long value){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk ==true){
        }
        if (_b_partytrack==true){
        }
	}

    public void send_event(string category, string name, string parameter1 , string parameter2 , long value){
        if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
        }
        if (_b_tnk ==true){
        }
        if (_b_partytrack==true){
        }
    }

	public	void	actionCompleted(int p_quest_id){
		if (_b_tapjoy == true){
		}
        if (_b_cashslide==true){
            
        }
        if (_b_tnk == true){
        }
        if (_b_partytrack==true){
        }
    }

	// unity Ads
	public	void	init_unity_ads(){
		// Initialize the Ads service:
		if (Advertisement.isSupported) {
			// Uses the Android game id and the shared test flag, and only on platforms where
			// Advertisement reports support.
			Advertisement.Initialize (unityad_android_gameId,_b_test_unity_ads_mode);
		}
	}

	void	Update(){
	}

	public	bool	is_ready_unity_ads(){
		// All show paths below check this first for the same placementId.
		return  Advertisement.IsReady(placementId);
	}

	public	void	request_show_ads(ShowOptions p_options){
		// When the ad is not ready it returns without calling Show, so the resultCallback in
		// p_options is never invoked.
		if( is_ready_unity_ads() == false ) return;

		Advertisement.Show(placementId , p_options);
	}

	/// <summary>
	/// Used only by the test path below. It logs the outcome and grants nothing.
	/// </summary>
	private void HandleShowResult(ShowResult result){
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
        // Reward the user for watching the ad to completion.
      } else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
        // Do not reward the user for skipping the ad.
      } else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
      }
    }

	//test 
	public	void	request_test_unity_ads(){
		if( is_ready_unity_ads() == false ) return;

		ShowOptions options 		= new ShowOptions();
		// Sends the result to the logging handler instead of a caller's callback.
		options.resultCallback 		= HandleShowResult;

		request_show_ads( options );
	}

	// ad callback
	public	bool	request_unity_ads_by_callback(System.Action<ShowResult> callback){
		// Returning false tells the caller the callback will not fire. True means Show was
		// requested and Unity Ads will deliver the result through the callback.
		if( is_ready_unity_ads() == false ) return false;

		ShowOptions options 		= new ShowOptions();
		options.resultCallback 		= callback; 

		request_show_ads( options );

		return true;
	}
}
