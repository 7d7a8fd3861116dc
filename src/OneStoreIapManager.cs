/*
 * Connects Unity to an Android in-app purchase plugin through JNI and shows a test panel for it.
 * Start builds the Java plugin object from the current activity and initialises it. The two Call
 * methods send payment and history requests only once that object exists. Results come back as
 * strings through CommandComplete and PurchaseComplete, which fill the labels that OnGUI draws
 * every frame.
 */
using UnityEngine;

public class OneStoreIapManager : MonoBehaviour
{
    private AndroidJavaObject unityPlayerClass;
    private AndroidJavaObject currentActivity;
    private AndroidJavaObject onestoreIapManager;
    private const string appId = "ONESTORE_APP_ID";
    private string strLabelPayment = string.Empty;
    private string strLabelQuery = string.Empty;
    private bool DEBUG_MODE = true;

    private void Start()
    {
        // The thread must be attached to the Java VM before any AndroidJavaClass or
        // AndroidJavaObject is created below.
        AndroidJNI.AttachCurrentThread();
        this.unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        this.currentActivity = this.unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        // If no activity is returned, the plugin object stays null and the null checks skip every
        // later request.
        if (this.currentActivity != null)
        {
            this.onestoreIapManager = new AndroidJavaObject("com.skplanet.iap.unity.IapManager", new object[] { this.currentActivity, appId });
        }
        // Only a failed InitPlugin writes the labels; on success they stay empty until a result
        // callback arrives.
        if ((this.onestoreIapManager != null) && !this.onestoreIapManager.Call<bool>("InitPlugin", new object[] { this.DEBUG_MODE }))
        {
            this.strLabelPayment = "Init Fail";
            this.strLabelQuery = "Init Fail";
        }
    }

    /// <summary>
    /// Each reference is checked separately because Start may have stopped before creating all
    /// three.
    /// </summary>
    private void Destroy()
    {
        if (this.unityPlayerClass != null)
        {
            this.unityPlayerClass.Dispose();
        }
        if (this.currentActivity != null)
        {
            this.currentActivity.Dispose();
        }
        if (this.onestoreIapManager != null)
        {
            this.onestoreIapManager.Dispose();
        }
    }

    private void Update()
    {
        // On Android the back button is reported as Escape, so pressing it closes the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Each result callback overwrites its own label and clears the other, so the panel shows only
    /// the latest result.
    /// </summary>
    public void CommandComplete(string strParam)
    {
        this.strLabelQuery = "Result of command request = " + strParam;
        this.strLabelPayment = string.Empty;
    }

    public void PurchaseComplete(string strParam)
    {
        this.strLabelPayment = "Result of payment request = " + strParam;
        this.strLabelQuery = string.Empty;
    }

    public void CallPaymentRequest()
    {
        if (this.onestoreIapManager != null)
        {
            this.onestoreIapManager.Call("PaymentRequest", new object[] { appId, "ONESTORE_PRODUCT_ID", string.Empty, string.Empty });
        }
    }

    public void CallCommandRequest()
    {
        if (this.onestoreIapManager != null)
        {
            this.onestoreIapManager.Call("CommandRequest", new object[] { appId, "ONESTORE_PRODUCT_ID", "request_purchase_history", 0 });
        }
    }

    private void OnGUI()
    {
        // Buttons return true on the frame they are clicked, so the request runs inside OnGUI;
        // sizes are fixed pixels and the text uses rich-text colour and size tags.
        if (GUILayout.Button("<color=white><size=40>Called sendCommandRequest</size></color>", new GUILayoutOption[] { GUILayout.Width(1080f), GUILayout.Height(200f) }))
        {
            this.CallCommandRequest();
        }
        if (GUILayout.Button("<color=white><size=40>Called sendPaymentRequest</size></color>", new GUILayoutOption[] { GUILayout.Width(1080f), GUILayout.Height(200f) }))
        {
            this.CallPaymentRequest();
        }
        GUILayout.Label("<color=red><size=65>Payment Request : </size></color>", new GUILayoutOption[0]);
        GUILayout.Label("<color=red><size=30>" + this.strLabelPayment + "</size></color>", new GUILayoutOption[0]);
        GUILayout.Label("<color=red><size=65>Query Request : </size></color>", new GUILayoutOption[0]);
        GUILayout.Label("<color=red><size=30>" + this.strLabelQuery + "</size></color>", new GUILayoutOption[0]);
    }
}
