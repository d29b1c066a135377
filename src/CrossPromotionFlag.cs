/*
 * Fetches cross-promotion data as XML from the game server, downloads the icon it names and keeps
 * its link. The flag opens that link when tapped while shown. Start builds the request from the
 * device model, platform, app id and system language, then runs createIcon once the XML loads.
 * show and hide can be called at any time: they record isShown, and the animation plays only once
 * loading is complete. If show came first, createIcon plays it on completion.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class CrossPromotionFlag : MonoBehaviour
{
	private XmlDocument xml;
	private bool isShown = false;
	private string url;
	private Texture2D icon;
	private bool complete = false;
	
	IEnumerator Start ()
	{
		string url = ValsaNorConfig.HTTP_ADDR + "tools/crosspromotion.php?d=" + SystemInfo.deviceModel.Replace(" ","_") + "&p=" + ValsaNorConfig.Platform.apple + "&g=" + ValsaNorConfig.APP_ID + "&lan=" + Application.systemLanguage;
		Debug.Log(url);
		
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null){
			xml = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities while parsing the
			// server's text.
			xml.XmlResolver = null;
			xml.LoadXml(www.text);
			StartCoroutine(createIcon());
		}else{
			Debug.LogError(www.error);
		}
	}
	
	IEnumerator createIcon()
	{
		XmlElement el = null;
		el = (XmlElement)xml.SelectSingleNode("crosspromotion/big/icon");
		if(el != null){
			Debug.Log(el.InnerText);
			WWW www = new WWW(el.InnerText);
			yield return www;
			if(www.error == null){
				icon = www.texture;
				transform.Find("Icon").GetComponent<Renderer>().material.mainTexture = icon;
			}
		}
		el = (XmlElement)xml.SelectSingleNode("crosspromotion/big/link");
		if(el != null){
			url = el.InnerText;
			Debug.Log(url);
		}
		// Both icon and link must be present for loading to count as complete; otherwise the flag
		// never animates.
		if(icon != null && url != null){
			complete = true;
			if(isShown){
				show();
			}
		}
	}
	
	public void show()
	{
		Debug.Log("show " + complete);
		isShown = true;
		if(complete){
			GetComponent<Animator>().Play("CrossPromotionFlagShow");
		}
	}
	
	public void hide()
	{
		Debug.Log("hide " + complete);
		isShown = false;
		if(complete){
			GetComponent<Animator>().Play("CrossPromotionFlagHide");
		}
	}
	
	void OnMouseDown ()
	{
		Debug.Log("OnMouseDown " + url);
		// A tap opens the link only while the flag is marked shown.
		if(isShown){
			Application.OpenURL(url);
		}
	}
}
