/*
 * Runs the rotating-picture puzzle. Each run shuffles the session textures and keeps ten. For
 * every opaque pixel it places a tile at a random depth, so the picture only lines up again when
 * this object's rotation returns to zero. FixedUpdate drives a step machine: ShowTile spins in to
 * a random start angle, Action follows drag input until both angles are near zero, AddScore waits
 * for the score to be credited, and HideTile spins away before the next image, the menu or the
 * result screen. The menu, result and library screens are instantiated per language and share
 * hideGameUI. A background object eases toward the same drag input on every tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Shuffled subset of the session textures for the current run; initImage rebuilds it and
	/// showImage indexes into it.
	/// </summary>
	private List<Texture2D> imageList;

	/// <summary>
	/// Static so the pause controls can reach it; while true, FixedUpdate skips both the step
	/// machine and the background rotation.
	/// </summary>
	public static bool paused = false;

	/// <summary>
	/// Phase of a round; FixedUpdate dispatches on it, and None leaves only the background moving.
	/// </summary>
	public enum STEP
	{
		None,
		ShowTile,
		Action,
		AddScore,
		HideTile
	}

	public STEP step;
	public GameObject menuPrefab;
	public GameObject menuPrefabCN;
	public GameObject resultPrefab;
	public GameObject resultPrefabCN;
	public GameObject imageLibPrefab;
	public GameObject imageLibPrefabCN;
	public GameObject howToPlayPrefab;
	public GameObject howToPlayPrefabCN;
	public GameObject pausePanelPrefab;
	public GameObject pausePanelPrefabCN;
	public GameObject pauseBtnPrefab;
	public GameObject pauseBtnPrefabCN;
	public AudioClip menuSound;
	public AudioClip gameSound;

	public float rotationX;
	public float rotationY;
	/// <summary>
	/// Angles the puzzle eases toward; rotationX/Y hold the applied Euler angles, passed through
	/// corverAngleBetween with 0..360 in rotation().
	/// </summary>
	private float targetRotationX;
	private float targetRotationY;

	/// <summary>
	/// Hidden answer of each round: flag1 is placed from these offsets, and flag2 meets flag1 when
	/// the rotation is back at 0.
	/// </summary>
	private float rotationOffSetX;
	private float rotationOffSetY;

	private ImageContainer imageContainer;

	private Texture2D currentImageTexture;
	private ScoreContainer scoreContainer;
	private int score;
	private BonusText bonusText;
	/// <summary>
	/// Set by addToTotalScore and cleared when an image is solved; addScore waits for it before
	/// moving on.
	/// </summary>
	private bool isAddTotalScore;

	public int currentImage;
	public int totalImages;

	public HowToPlay howToPlay;

	private GameObject flag1;
	private GameObject flag2;
	private GameObject hintLine;
	private GameObject hintCircle;

	private BGController bgController;
	private float bgRotationX;
	private float bgRotationY;
	private float bgTargetRotationX;
	private float bgTargetRotationY;

	private BGColor bgColor;

	/// <summary>
	/// Divisor that turns touch movement in pixels into degrees; Awake rescales it for the screen.
	/// </summary>
	private float touchDevide = 16;

	private Animator pauseBtnAnimator;

	public bool isExit;
	public bool isRestart;

	public Font fontChinese;

	private AudioSource audioSource;

	void Awake()
	{
		Debug.Log("Screen Size : "+Screen.width+" "+Screen.height);
		string deviceModel=SystemInfo.deviceModel;
		deviceModel=deviceModel.ToLower();
		Debug.Log("Device Model : "+deviceModel);
		// iPads with a height of at most 1024 start from 8 instead of 16, so each pixel of drag
		// rotates more.
		if(deviceModel.IndexOf("ipad")>=0 && Screen.height<=1024){
			touchDevide=8;
		}
		// Scaled by the square of height/2048: a 1536-pixel screen gives 16*0.75*0.75 = 9, and a
		// 1024-pixel iPad gives 8*0.25 = 2.
		touchDevide=touchDevide*(Screen.height/2048.0f)*(Screen.height/2048.0f);
		// Both must be initialised before the language check and before the HowToPlay prefab is
		// instantiated, because its Awake reads Language strings.
		Session.init();
		Language.init();
		Tile[,] tiles=Session.getTiles();
		for(int i=0;i<Session.TILE_WIDTH;i++){
			for(int j=0;j<Session.TILE_HEIGHT;j++){
				tiles[j,i].hide();
			}
		}
		if(Language.isChinese()){
			howToPlay=Instantiate(howToPlayPrefabCN).GetComponentInChildren<HowToPlay>();
			Instantiate(pausePanelPrefabCN);
			// Renamed so the GameObject.Find below can locate this instance and take its Animator.
			Instantiate(pauseBtnPrefabCN).name="PauseBtnContainer";
		}else{
			howToPlay=Instantiate(howToPlayPrefab).GetComponentInChildren<HowToPlay>();
			Instantiate(pausePanelPrefab);
			Instantiate(pauseBtnPrefab).name="PauseBtnContainer";
		}
		imageContainer=FindObjectOfType<ImageContainer>();
		scoreContainer=FindObjectOfType<ScoreContainer>();
		bonusText=FindObjectOfType<BonusText>();
		flag1=GameObject.Find("Flag");
		flag2=GameObject.Find("Flag2");
		hintLine=GameObject.Find("HintLine");
		hintCircle=GameObject.Find("HintCircle");

		bgController=FindObjectOfType<BGController>();
		bgColor=FindObjectOfType<BGColor>();

		pauseBtnAnimator=GameObject.Find("PauseBtnContainer").GetComponent<Animator>();

		audioSource=GetComponent<AudioSource>();

		hideFlags();
	}

	void Start(){
		showMenu();
	}

	public void showMenu()
	{
		if(Language.isChinese()){
			Instantiate(menuPrefabCN);
		}else{
			Instantiate(menuPrefab);
		}
		howToPlay.show();
		hideGameUI();
		bgColor.showColor(BGColor.ColorType.RandomType);
		// The clip is switched only when another clip is loaded, so coming back from the result
		// screen does not restart the menu music.
		if(audioSource.clip!=menuSound){
			audioSource.clip=menuSound;
			audioSource.Play();
		}
	}

	public void showResult(){
		if(Language.isChinese()){
			Instantiate(resultPrefabCN);
		}else{
			Instantiate(resultPrefab);
		}
		howToPlay.hide();
		hideGameUI();
		bgColor.showColor(BGColor.ColorType.RandomType);
		if(audioSource.clip!=menuSound){
			audioSource.clip=menuSound;
			audioSource.Play();
		}
		FindObjectOfType<EffectSound>().playGameOver();
	}

	public void showImageLib(){
		if(Language.isChinese()){
			Instantiate(imageLibPrefabCN);
		}else{
			Instantiate(imageLibPrefab);
		}
		howToPlay.hide();
		hideGameUI();
		bgColor.showColor(BGColor.ColorType.RandomType);
	}

	private void initImage(){
		Texture2D[] textArr=Session.textrueArr;
		imageList=new List<Texture2D>();
		for(int i=0;i<textArr.Length;i++){
			// Inserting each texture at a random index from 0 to Count gives a random order; only
			// the first ten are kept.
			imageList.Insert(Random.Range(0,imageList.Count+1),textArr[i]);
		}
		imageList.RemoveRange(10,imageList.Count-10);
		totalImages=imageList.Count;
		currentImage=0;
	}

	public void startGame(){
		MenuContainer menuContainer=FindObjectOfType<MenuContainer>();
		if(menuContainer!=null){
			menuContainer.hide();
		}
		ResultContainer resultContainer=FindObjectOfType<ResultContainer>();
		if(resultContainer!=null){
			resultContainer.hide();
		}
		initImage();
		score=0;
		scoreContainer.setScore(0,true);
		showImage(0);
		showGameUI();
		audioSource.clip=gameSound;
		audioSource.Play();
	}

	private void showGameUI(){
		pauseBtnAnimator.Play("PauseBtnShow");
	}

	private void hideGameUI(){
		pauseBtnAnimator.Play("PauseBtnInvisible");
		bonusText.setState(BonusText.State.Invisible);
		imageContainer.hide();
		scoreContainer.hide();
	}

	private void resetGame()
	{
		transform.eulerAngles=Vector3.zero;
	}

	private void showImage(int index)
	{
		currentImage=index;

		// Rotation is zeroed before the tiles are parented and placed, so their placement is
		// computed in the frame that the solved rotation (0,0) restores.
		resetGame();
		Texture2D texture=currentImageTexture=imageList[index];
		Session.foundImage(texture.name);
		bgColor.showIconColor(texture.name);
		imageContainer.setImage(texture,currentImage,totalImages);
		Tile[,] tiles=Session.getTiles();
		for(int i=0;i<Session.TILE_HEIGHT;i++){
			for(int j=0;j<Session.TILE_WIDTH;j++){
				Tile tile=tiles[j,i];
				
				// Pixel (j,i) of the texture drives tile [j,i]; a fully transparent pixel leaves
				// its tile hidden.
				Color color=texture.GetPixel(j,i);
				if(color.a==0){
					//empty slot
					tile.hide();
				}else{
					tile.transform.parent=transform;
					tile.init(color);
					//在屏幕上画一个方块，查看它的边界在屏幕上的坐标
					var tl=new Vector3(j-texture.width/2.0f+0.5f+0.5f, i-texture.height/2.0f+0.5f+0.5f, 0);
					var br=new Vector3(j-texture.width/2.0f+0.5f-0.5f,i-texture.height/2.0f+0.5f-0.5f,0);
					Vector3 screenTl=Camera.main.WorldToScreenPoint(tl);
					Vector3 screenBr=Camera.main.WorldToScreenPoint(br);
					
					//设置一个随机的z
					//在屏幕上一个随机的z位置上的方块的边界
					float startZ=-Camera.main.transform.position.z;
					// The tile gets a random depth within half the texture width around startZ,
					// and the same screen corners are unprojected at that depth, so from the
					// solved view it covers the pixel's square while sitting at a different
					// distance.
					float z=Random.Range(startZ-texture.width/2.0f,startZ+texture.width/2.0f);
					screenTl.z=z;
					screenBr.z=z;

					Vector3 tlOfZ=Camera.main.ScreenToWorldPoint(screenTl);
					Vector3 brOfZ=Camera.main.ScreenToWorldPoint(screenBr);
					// The width is measured at the chosen depth, so the size changes with depth to
					// keep the same on-screen square.
					float sizeSquare=Mathf.Abs(tlOfZ.x-brOfZ.x);
					tile.showAtPostion(new Vector3((tlOfZ.x+brOfZ.x)/2,(tlOfZ.y+brOfZ.y)/2,tlOfZ.z));
					tile.SetSize(sizeSquare);
				}
			}
		}

		// Each offset is 30..150 or 210..330 with even odds, which keeps it at least 30 degrees
		// away from both 0 and 180.
		rotationOffSetX=(Random.Range(0,2)>0)? Random.Range(30.0f,150.0f) : Random.Range(210.0f,330.0f);
		rotationOffSetY=(Random.Range(0,2)>0)? Random.Range(30.0f,150.0f) : Random.Range(210.0f,330.0f);
		targetRotationX=Random.Range(45.0f,315.0f);
		targetRotationY=Random.Range(45.0f,315.0f);
		// The start angle is 120 degrees short of the target, and ShowTile then spins the tiles in
		// using a step of deltaTime*120.
		rotation(targetRotationX-120,targetRotationY-120);
		step=STEP.ShowTile;

		// The flags and the how-to-play panel stay up only for the first image.
		if(index>0){
			howToPlay.hide();
			hideFlags();
		}
		// Each image restarts the bonus at 10000; its countdown begins in showTile, and
		// checkAction skips the image once it reaches 0.
		bonusText.setScore(10000.0f);
		bonusText.setState(BonusText.State.Normal);
	}

	public void setFlag(){
		// The converted angle over 180 is scaled to ±40% of the width (±30% of the height) around
		// the screen centre; a converted Y offset of -90 puts the flag at width/2 - 0.2*width.
		float flag1X=NumberUtil.corverAngleBetween(rotationOffSetY,-180,180)/180*(Screen.width*0.4f)+Screen.width/2.0f;
		float flag1Y=NumberUtil.corverAngleBetween(rotationOffSetX,-180,180)/180*(Screen.height*0.3f)+Screen.height/2.0f;
		//Z值的设定把方块设定到画面边界上
		Vector3 point1=Camera.main.ScreenToWorldPoint(new Vector3(flag1X,flag1Y,19.9f));
		flag1.transform.position=point1;
	}

	public void upDateFlag2(){
		// This uses the same mapping with -rotation + offset, so flag2 lands on flag1 exactly when
		// the current rotation is 0 on both axes.
		float flag2X=NumberUtil.corverAngleBetween(-rotationY+rotationOffSetY,-180,180)/180*(Screen.width*0.4f)+Screen.width/2.0f;
		float flag2Y=NumberUtil.corverAngleBetween(-rotationX+rotationOffSetX,-180,180)/180*(Screen.height*0.3f)+Screen.height/2.0f;
		//Z值的设定把方块设定到画面边界上
		Vector3 point2=Camera.main.ScreenToWorldPoint(new Vector3(flag2X,flag2Y,20.0f));
		flag2.transform.position=point2;

		float deltaX=flag1.transform.position.x-flag2.transform.position.x;
		float deltaY=flag2.transform.position.y-flag1.transform.position.y;

		float nd=Mathf.Atan2(deltaY,deltaX);
		float angle=NumberUtil.radianToAngle(nd);
		// The hint line is turned to the angle between the flags, stretched in x to their
		// distance, and centred between them.
		hintLine.transform.eulerAngles=new Vector3(0,180,angle);
		Vector3 scale=hintLine.transform.localScale;
		scale.x=Mathf.Sqrt(deltaX*deltaX+deltaY*deltaY);
		hintLine.transform.localScale=scale;
		float centerX=(flag1.transform.position.x+flag2.transform.position.x)/2;
		float centerY=(flag1.transform.position.y+flag2.transform.position.y)/2;
		hintLine.transform.position=new Vector3(centerX,centerY,-39.7f);
		// proce rises from 0 to 1 every 2 seconds; the circle moves from flag2 to flag1 while
		// shrinking from 0.8 to 0.2, so at time 3 it sits halfway at scale 0.5.
		float proce=(GameTime.time%2)/2;
		hintCircle.transform.localScale=new Vector3(0.2f+0.6f*(1-proce),0.2f+0.6f*(1-proce),1);
		Vector3 v1=flag1.transform.position;
		Vector3 v2=flag2.transform.position;
		Vector3 v=new Vector3();
		v.x=v2.x+(v1.x-v2.x)*proce;
		v.y=v2.y+(v1.y-v2.y)*proce;
		v.z=v2.z;
		hintCircle.transform.position=v;
	}

	public void hideFlags(){
		// Flags and hints are parked at x = 100 rather than deactivated.
		hintCircle.transform.position=new Vector3(100,0,0);
		hintLine.transform.position=new Vector3(100,0,0);
		flag2.transform.position=new Vector3(100,0,0);
		flag1.transform.position=new Vector3(100,0,0);
	}

	public void rotation(float x,float y)
	{
		rotationX=NumberUtil.corverAngleBetween(x,0,360);
		rotationY=NumberUtil.corverAngleBetween(y,0,360);
		transform.eulerAngles=new Vector3(rotationX,rotationY,0);
	}

	void FixedUpdate(){
		if(paused){
			return;
		}
		if(step==STEP.ShowTile){
			showTile();
		}else if(step==STEP.Action){
			checkAction();
		}else if(step==STEP.AddScore){
			addScore();
		}else if(step==STEP.HideTile){
			hideTile();
		}
		updateBGTiles();
	}

	private void showTile(){
		float moveX=NumberUtil.getCloseToTargetAngle(rotationX,targetRotationX,GameTime.deltaTime*120);
		// Snapping within 1 degree lets the exact equality test below succeed.
		if(Mathf.Abs(targetRotationX-moveX)<1){
			moveX=targetRotationX;
		}
		
		float moveY=NumberUtil.getCloseToTargetAngle(rotationY,targetRotationY,GameTime.deltaTime*120);
		if(Mathf.Abs(targetRotationY-moveY)<1){
			moveY=targetRotationY;
		}
		rotation(moveX,moveY);

		if(rotationX==targetRotationX && rotationY==targetRotationY){
			bonusText.startReduce();
			// Only the first image places flag1, which checkAction then compares against.
			if(currentImage==0){
				setFlag();
			}
			step=STEP.Action;
		}
	}
	
	private void checkAction()
	{
		if (currentImage == 0) {
			upDateFlag2();
		}

		// The image counts as solved when both angles are within 1.9 degrees of 0 on either side;
		// the rotation then snaps to exactly 0,0.
		if ((rotationX < 1.9f || rotationX > 358.1f) &&
		    (rotationY < 1.9f || rotationY > 358.1f)) {
			rotation (0, 0);
			Tile[,] tiles = Session.getTiles ();
			float startTime = 0;
			for (int i=0; i<Session.TILE_HEIGHT; i++) {
				for (int j=0; j<Session.TILE_WIDTH; j++) {
					tiles [j, i].shine (startTime);
				}
				// Each row starts shining 0.02 s after the previous one.
				startTime += 0.02f;
			}
			bonusText.complete ();
			isAddTotalScore = false;
			step = STEP.AddScore;
			// addScore waits more than 2 s after this time.
			addScoreStartTime = GameTime.time;
			hideFlags ();
			FindObjectOfType<EffectSound>().playSuccess();
			return;
		}

		if(bonusText.getScore()==0){
			// The bonus ran out, so the image is abandoned and the next one follows.
			attempHideTile();
		}

		if(Input.touchCount>0)
		{
			Touch touch=Input.GetTouch(0);
			Vector2 deltaPos=touch.deltaPosition;
			// A drag of d pixels adds 3*d/touchDevide degrees, against the drag direction; with
			// touchDevide 9, a 30-pixel swipe turns the picture 10 degrees.
			targetRotationX+=-deltaPos.y/touchDevide*3;
			targetRotationY+=-deltaPos.x/touchDevide*3;
		}else if(Input.GetMouseButton(0)){
			targetRotationX+=-Input.GetAxis("Mouse Y")*3;
			targetRotationY+=-Input.GetAxis("Mouse X")*3;
		}
		
		// The step is the remaining distance times 15 times deltaTime, so the motion slows as it
		// nears the target.
		float moveX=NumberUtil.getCloseToTargetAngle(rotationX,targetRotationX,Time.deltaTime*NumberUtil.distanceAngleBetween(rotationX,targetRotationX)*15);
		float moveY=NumberUtil.getCloseToTargetAngle(rotationY,targetRotationY,Time.deltaTime*NumberUtil.distanceAngleBetween(rotationY,targetRotationY)*15);
		rotation(moveX,moveY);
	}
	
	/// <summary>
	/// This is the inverse of the flag mapping: it turns a screen position back into target angles
	/// relative to the hidden offsets.
	/// </summary>
	private void inputPosition(Vector3 position){
		float disY=((position.x-Screen.width/2.0f)*180/(Screen.width*0.4f));
		float disX=((position.y-Screen.height/2.0f)*180/(Screen.height*0.3f));
		disX+=rotationOffSetX;
		disY+=rotationOffSetY;
		targetRotationX=disX;
		targetRotationY=disY;
	}
	
	private float addScoreStartTime;
	
	private void addScore(){
		// It moves on only after 2 s and after addToTotalScore has credited the bonus.
		if(GameTime.time-addScoreStartTime>2 && isAddTotalScore){
			attempHideTile();
		}
	}
	
	public void addToTotalScore(int score){
		isAddTotalScore=true;
		this.score+=score;
		scoreContainer.setScore(this.score,false);
	}
	
	private void attempHideTile(){
		// Adding 120 degrees to both targets makes HideTile spin the tiles away before the next
		// step.
		targetRotationX=NumberUtil.corverAngleBetween(targetRotationX+120,0,360);
		targetRotationY=NumberUtil.corverAngleBetween(targetRotationY+120,0,360);
		Tile[,] tiles=Session.getTiles();
		for(int i=0;i<Session.TILE_WIDTH;i++){
			for(int j=0;j<Session.TILE_HEIGHT;j++){
				tiles[i,j].moveOut();
			}
		}
		hideFlags();
		step=STEP.HideTile;
	}
	
	private void hideTile(){
		float moveX=NumberUtil.getCloseToTargetAngle(rotationX,targetRotationX,GameTime.deltaTime*120);
		if(Mathf.Abs(targetRotationX-moveX)<1){
			moveX=targetRotationX;
		}
		
		float moveY=NumberUtil.getCloseToTargetAngle(rotationY,targetRotationY,GameTime.deltaTime*120);
		if(Mathf.Abs(targetRotationY-moveY)<1){
			moveY=targetRotationY;
		}
		rotation(moveX,moveY);
		
		// On arrival, a pending restart or exit takes priority; otherwise the last image ends the
		// run and saves the score.
		if(rotationX==targetRotationX && rotationY==targetRotationY){
			if(isRestart){
				isRestart=false;
				showImage(0);
			}else if(isExit){
				isExit=false;
				showMenu();
				step=STEP.None;
			}else{
				if(currentImage>=totalImages-1){
					Session.score=score;
					Session.save();
					showResult();
					step=STEP.None;
				}else{
					showImage(currentImage+1);
				}
			}
		}
	}

	public void restart(){
		// Score and image order reset now, but image 0 is shown only when HideTile arrives,
		// because hideTile checks isRestart there.
		score=0;
		scoreContainer.setScore(0,true);
		initImage();
		attempHideTile();
		isRestart=true;
	}

	public void exit(){
		// Once the spin-out finishes, hideTile sees isExit and returns to the menu with step None.
		isExit=true;
		attempHideTile();
	}

	public void updateBGTiles(){
		if(Input.touchCount>0)
		{
			Touch touch=Input.GetTouch(0);
			Vector2 deltaPos=touch.deltaPosition;
			// The background turns with the drag, unlike the puzzle, and touch input is not
			// multiplied by 3 here.
			bgTargetRotationX+=deltaPos.y/touchDevide;
			bgTargetRotationY+=deltaPos.x/touchDevide;
		}else if(Input.GetMouseButton(0)){
			bgTargetRotationX+=Input.GetAxis("Mouse Y")*3;
			bgTargetRotationY+=Input.GetAxis("Mouse X")*3;
		}
		
		float moveX=NumberUtil.getCloseToTargetAngle(bgRotationX,bgTargetRotationX,Time.deltaTime*NumberUtil.distanceAngleBetween(bgRotationX,bgTargetRotationX)*15);
		float moveY=NumberUtil.getCloseToTargetAngle(bgRotationY,bgTargetRotationY,Time.deltaTime*NumberUtil.distanceAngleBetween(bgRotationY,bgTargetRotationY)*15);
		bgRotation(moveX,moveY);
	}

	public void bgRotation(float x,float y)
	{
		bgRotationX=NumberUtil.corverAngleBetween(x,0,360);
		bgRotationY=NumberUtil.corverAngleBetween(y,0,360);
		bgController.transform.eulerAngles=new Vector3(bgRotationX,bgRotationY,0);
	}

}
