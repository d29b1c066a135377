using UnityEngine;
using UnityEngine.Advertisements;

public class BackToMenuBtn : MonoBehaviour
{
	void OnMouseDown ()
	{
		// Each tap adds one more listener, so earlier listeners stay attached and fire again on
		// later ad events.
		Session.getSocialManager().AdvShown.AddListener(() => {
			
			FindObjectOfType<ResultContainer>().hide();
			FindObjectOfType<GameController>().showMenu();
		});
		Session.getSocialManager().AttempShowAds();
	}
}
