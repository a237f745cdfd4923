using UnityEngine;
using System.Collections;

public class StartApplication : MonoBehaviour {
	public GameObject loadingText;
	public GameObject steamNotInitializedWindow;

	public void Awake(){
		string info = string.Empty;
	#if DISABLE_INAPPS
		info += " DISABLE_INAPPS=true";
	#else
		info += " DISABLE_INAPPS=false";
	#endif
	#if DISABLE_ADS
		info += " DISABLE_ADS=true";
	#else
		info += " DISABLE_ADS=false";
	#endif
	#if DISABLE_ANALYTICS
		info += " DISABLE_ANALYTICS=true";
	#else
		info += " DISABLE_ANALYTICS=false";
	#endif
		info += " UnityEngine.Analytics.PerformanceReporting.enabled="+UnityEngine.Analytics.PerformanceReporting.enabled;
		Debug.Log(info);

		AntiCheat.Initialize();
		if(Platform.webGL){
		}else if(Platform.winStore || Platform.winStandalone || Platform.macOsStandalone || Platform.linuxStandalone) {
			Application.targetFrameRate=60;
		}else{
			Application.targetFrameRate=30;
		}
		Screen.sleepTimeout = -1;
	}

	public void Start() {
		StartCoroutine(StartYielded());
	}

	public IEnumerator StartYielded(){
		yield return null;
		if(Platform.android && !Platform.noAds && !Player.HasRemovedAds() && GameConfig.GetConfigValueAsBool("ShowBannerInMainMenu")){
			yield return new WaitForSeconds(2.5f);
		}else{
			for(int i=0; i<10; i++)
				yield return null;
		}
		if(CloudSave_Game.IsCloudEnabled())
			UnityEngine.SceneManagement.SceneManager.LoadScene(CloudSave_Config.cloudSaveSceneName);
		else
			UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
	}

	public void OnClickConfirmSteamNotInitialized() {
		Application.Quit();
	}
}
