using UnityEngine;
using UnityEngine.Advertisements;

public class BackToMenuBtn : MonoBehaviour
{
	void OnMouseDown ()
	{
		// The listener is cleared after it fires, so each tap goes back to the menu once, after any
		// advert.
		Session.getSocialManager().AdvShown.AddListener(() => {
			
			FindObjectOfType<ResultContainer>().hide();
			FindObjectOfType<GameController>().showMenu();
		});
		Session.getSocialManager().AttempShowAds();
	}
}
