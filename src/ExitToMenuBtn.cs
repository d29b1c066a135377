/*
 * Pressing this object tells GameController to exit and hides the PausePanel.
 */
using UnityEngine;

public class ExitToMenuBtn : MonoBehaviour
{
	void OnMouseDown()
	{
		FindObjectOfType<GameController>().exit();
		FindObjectOfType<PausePanel>().hide();
	}
}
