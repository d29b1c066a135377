/*
 * Drifts one background tile. Start puts its child plane at a random distance and gives the tile a
 * random scale, orientation and spin. FixedUpdate keeps the tile turning while holding the plane's
 * world rotation at zero, and sometimes starts a fade that dims the plane's mesh and brings it
 * back.
 */
using UnityEngine;

public class BGTile : MonoBehaviour
{
	public Transform plane;
	private Transform planeMesh;
	private Animator animator;

	private float distance;
	private Vector3 speed;
	private bool isChangeAlpha = false;
	private float changeAlphaStartTime;

	void Start()
	{
		plane = transform.Find("BGTilePlane");
		planeMesh = plane.transform.Find("Plane1");
		this.transform.localPosition = Vector3.zero;
		distance = Random.Range(15f,25f);
		// The plane is placed in world space, so rotating the tile swings it around the tile's
		// position.
		plane.position = new Vector3(distance,0,0);

		float scale = Random.Range(0.2f,3f);
		this.transform.localScale = new Vector3(scale,scale,scale);

		this.transform.localEulerAngles = new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
		speed = new Vector3(Random.Range(-0.2f,0.2f),Random.Range(-0.2f,0.2f),Random.Range(-0.2f,0.2f));
	}

	void FixedUpdate()
	{
		if(GameController.paused){
			return;
		}

		// The int Random.Range(0,50) yields 0 to 49, so a fade starts with a 1-in-50 chance on
		// each unpaused step while none is running.
		if(isChangeAlpha == false && Random.Range(0,50) < 1){
			//start change alpha
			isChangeAlpha = true;
			changeAlphaStartTime = GameTime.time;
		}

		if(isChangeAlpha){
			changeAlpha ();
		}

		this.transform.Rotate(speed);
		plane.transform.eulerAngles = Vector3.zero;

	}

	private void changeAlpha()
	{
		// Alpha falls at 0.2 per second for the first 2.5 seconds, about 0.5 in total. It then
		// rises at 0.2 per second until it reaches 0.5, which ends the fade.
		float runTime = GameTime.time - changeAlphaStartTime;
		Color color = planeMesh.GetComponent<Renderer>().material.color;
		if(runTime < 2.5f){
			color.a -= 0.2f * GameTime.deltaTime;
		}else{
			color.a += 0.2f * GameTime.deltaTime;
			if(color.a >= 0.5f){
				isChangeAlpha = false;
			}
		}
		planeMesh.GetComponent<Renderer>().material.color = color;
	}
}
