/*
 * Reports app usage events to a stats endpoint. DashStats survives scene loads and keeps only the
 * first instance. It sends "open" once when created, and "deactive" or "active" whenever the app
 * pauses or resumes, except in the Windows editor. Each event adds its own SendStats component,
 * which posts device details, platform, app id, action and a local timestamp, then removes itself
 * whether the request failed or not.
 */
using UnityEngine;
using System.Collections;
using System;

public class DashStats:MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		// The count includes this object, so a second copy arriving with a reloaded scene destroys
		// itself, and only the surviving instance sends "open".
		if(FindObjectsOfType<DashStats>().Length > 1){
			Destroy(this.gameObject);
		}
		else{
			sendStats("open");
		}
	}

	private void sendStats(string action){
		SendStats send = this.gameObject.AddComponent<SendStats>();
		// init runs right after AddComponent, before Unity calls Start on the new component, so
		// the form is built with its action and time already set.
		send.init(action);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(Application.platform == RuntimePlatform.WindowsEditor){
			return;
		}

		if(pauseStatus){
			sendStats("deactive");
		}else{
			sendStats("active");
		}
	}
}

public class SendStats : MonoBehaviour
{
	private string url = ValsaNorConfig.HTTP_ADDR + "tools/stats.php";
	private string action;
	private string time;
	
	// Use this for initialization
	public void init (string action)
	{
		this.action = action;
		// Records the device's local time when the event happens, not when the request is sent.
		this.time = DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss");
	}
	
	IEnumerator Start ()
	{
		Debug.Log("send stats : " + url);
		WWWForm form = new WWWForm();
		form.AddField("di", SystemInfo.deviceUniqueIdentifier);
		form.AddField("dm", SystemInfo.deviceModel);
		form.AddField("dn", SystemInfo.deviceName);
		form.AddField("dt", SystemInfo.deviceType.ToString());
		form.AddField("p", ValsaNorConfig.Platform.apple.ToString());
		form.AddField("g", ValsaNorConfig.APP_ID);
		form.AddField("a", action);
		form.AddField("t", time);
		WWW www = new WWW(url, form);
		yield return www;
		if(www.error != null){
			Debug.Log("error is :" + www.error);
			Destroy(this);
		}else{
			Debug.Log("request result :" + www.text);
			Destroy(this);
		}
	}
}
