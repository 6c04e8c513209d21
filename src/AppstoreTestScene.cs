using UnityEngine;

public class AppstoreTestScene : MonoBehaviour {
	
	public string m_appID_IOS = "YOUR_IOS_APP_ID";
	public string m_appID_Android = "com.example.app";

	/// <summary>
	/// buttonName must match the string "ViewApp" set on the button.
	/// </summary>
	public void OnButtonClick( string buttonName) {
		if (buttonName == "ViewApp") {
			// Store links are only opened on a device; the editor just logs.
			if (!Application.isEditor) {					
				#if UNITY_IPHONE
				Singleton<AppstoreHandler>.Instance.openAppInStore(m_appID_IOS);
				#else
				Singleton<AppstoreHandler>.Instance.openAppInStore(m_appID_Android);
				#endif
			} else {
				Debug.Log("AppstoreTestScene:: Cannot view app in Editor.");
			}		
		} 	
	}
	
}
