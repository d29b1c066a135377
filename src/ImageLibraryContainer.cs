/*
 * Builds the image library grid from every session texture, ten per row, and dims the images the
 * session has not yet found. It also writes the back-button label and a "found" percentage.
 */
using UnityEngine;

public class ImageLibraryContainer : MonoBehaviour {

	public GameObject imagePrefab;

	private GameObject imageLibObj;

	void Awake(){
		FindObjectOfType<ImageLibraryBackBtn>().GetComponent<TextMesh>().text=Language.getStr("back");
		imageLibObj=transform.Find("ImageLib").gameObject;
		System.Collections.Generic.Dictionary<string,bool> dict=Session.imageDic;
		int foundCount=0;
		Texture2D[] arr=Session.textrueArr;
		int cols=10;
		// Rows come from integer division, so only full rows of ten are laid out.
		int rows=arr.Length/cols;
		for(int i=0;i<rows;i++){
			for(int j=0;j<cols;j++){
				int index=i*cols+j;
				Texture2D texture=arr[index];
				GameObject gameObject=Instantiate(imagePrefab);
				gameObject.GetComponent<Renderer>().material.mainTexture=texture;
				if(!dict.ContainsKey(texture.name)){
					// An unfound image is tinted black at 0.2 alpha.
					gameObject.GetComponent<Renderer>().material.color=new Color(0,0,0,0.2f);
				}else{
					foundCount++;
				}
				gameObject.transform.parent=imageLibObj.transform;
				// Columns step 0.9 to the right from -4.05, and rows step 1.0 upward from -5.5.
				gameObject.transform.localPosition=new Vector3(-4.05f+0.9f*j,-5.5f+1.0f*i,0);
			}
		}
		// The percentage is floored, so 23 found out of 50 shows "46%".
		float progress=((float)foundCount/Session.textrueArr.Length)*100;
		GameObject.Find("ProgressText").GetComponent<TextMesh>().text=string.Empty+Mathf.FloorToInt(progress)+"% "+Language.getStr("found");
	}

	public void hide(){
		GetComponent<Animator>().Play("ImageLibHide");
	}

	public void remove(){
		Destroy(gameObject);
	}

}
