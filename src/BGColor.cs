/*
 * Fades the renderer's material colour toward a chosen palette colour, one fixed step at a time.
 * Awake builds two tables: a colour for each ColorType, and a ColorType for each icon name.
 * showColor and showIconColor only set the target and raise isChange. FixedUpdate does the fading
 * and, in random mode, waits ten game-time seconds at each colour before asking showColor for the
 * next one. Awake must run before either show method, because both read the tables it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGColor : MonoBehaviour
{
	/// <summary>
	/// RGBA value for every ColorType except RandomType, filled in Awake; showColor looks its
	/// target up here.
	/// </summary>
	private Dictionary<ColorType,Color> colorDic;
	/// <summary>
	/// Colour the fade is heading to; only showColor sets it.
	/// </summary>
	private Color targetColor;
	/// <summary>
	/// Last type passed to showColor. At the target, FixedUpdate checks it for RandomType to decide
	/// whether to wait and pick again or to stop.
	/// </summary>
	private ColorType colorType;
	/// <summary>
	/// True while a fade or a random cycle is running; FixedUpdate does nothing while it is false.
	/// </summary>
	private bool isChange = false;
	/// <summary>
	/// GameTime.time at which random mode last reached its colour, the start of the ten-second
	/// wait.
	/// </summary>
	private float randomDoneTime;
	/// <summary>
	/// Set when a random colour has been reached; while it is true FixedUpdate only counts toward
	/// the next pick. showColor clears it.
	/// </summary>
	private bool randomWait = false;
	/// <summary>
	/// Pool for random picks: every ColorType except RandomType, so a pick always finds an entry in
	/// colorDic.
	/// </summary>
	private ColorType[] colorTypeList = {
		ColorType.Green,
		ColorType.YellowGreen,
		ColorType.Red,
		ColorType.Blue,
		ColorType.Purple,
		ColorType.Orange,
		ColorType.Yellow,
		ColorType.Cyan,
		ColorType.SkyBlue,
		ColorType.Gray,
		ColorType.Pink
	};

	void Awake(){
		colorDic = new Dictionary<ColorType, Color>();
		colorDic[ColorType.Green] = new Color(0.29411766f,0.7607843f,0.4392157f,1f);
		colorDic[ColorType.YellowGreen] = new Color(0.85490197f,0.9137255f,0.14509805f,1f);
		colorDic[ColorType.Red] = new Color(1f,0.5019608f,0.5019608f,1f);
		colorDic[ColorType.Blue] = new Color(0.26666668f,0.6666667f,1f,1f);
		colorDic[ColorType.Purple] = new Color(1.0862745f,0.47843137f,1f,1f);
		colorDic[ColorType.Orange] = new Color(1f,0.58431375f,0.24705882f,1f);
		colorDic[ColorType.Yellow] = new Color(0.99215686f,0.88235295f,0.20784314f,1f);
		colorDic[ColorType.Cyan] = new Color(0.6666667f,0.79607844f,0.93333334f,1f);
		colorDic[ColorType.SkyBlue] = new Color(0.7019608f,0.94509804f,0.9411765f,1f);
		colorDic[ColorType.Gray] = new Color(0.85882354f,0.85882354f,0.85882354f,1f);
		colorDic[ColorType.Pink] = new Color(1f,0.54901963f,0.7294118f,1f);

		// Icon names map to a palette type rather than a colour, so the RGBA value still comes
		// from colorDic through showColor and several icons can share one type.
		iconDic = new Dictionary<string, ColorType>();
		iconDic["icon010001"] = ColorType.SkyBlue;
		iconDic["icon010002"] = ColorType.Gray;

		iconDic["icon020001"] = ColorType.Red;
		iconDic["icon020002"] = ColorType.Gray;
		iconDic["icon020003"] = ColorType.Red;
		iconDic["icon020004"] = ColorType.Yellow;
		iconDic["icon020005"] = ColorType.Blue;
		iconDic["icon020006"] = ColorType.Cyan;
		iconDic["icon020007"] = ColorType.Red;

		iconDic["icon030001"] = ColorType.Gray;
		iconDic["icon030002"] = ColorType.Red;

		iconDic["icon040001"] = ColorType.YellowGreen;

		iconDic["icon050001"] = ColorType.Red;
		iconDic["icon050002"] = ColorType.Red;
		iconDic["icon050003"] = ColorType.Gray;
		iconDic["icon050004"] = ColorType.Purple;
		iconDic["icon050005"] = ColorType.Green;
		iconDic["icon050006"] = ColorType.Purple;
		iconDic["icon050007"] = ColorType.Blue;
		iconDic["icon050008"] = ColorType.SkyBlue;

		iconDic["icon060001"] = ColorType.Green;
		iconDic["icon060002"] = ColorType.Orange;
		iconDic["icon060003"] = ColorType.Orange;
		iconDic["icon060004"] = ColorType.Green;
		iconDic["icon060005"] = ColorType.YellowGreen;
		iconDic["icon060006"] = ColorType.Red;
		iconDic["icon060007"] = ColorType.Green;
		iconDic["icon060008"] = ColorType.Red;
		iconDic["icon060009"] = ColorType.Purple;
		iconDic["icon060010"] = ColorType.Pink;
		iconDic["icon060011"] = ColorType.SkyBlue;
		iconDic["icon060012"] = ColorType.Yellow;
		iconDic["icon060013"] = ColorType.Yellow;
		iconDic["icon060014"] = ColorType.Gray;
		iconDic["icon060015"] = ColorType.Orange;
		iconDic["icon060016"] = ColorType.SkyBlue;
		iconDic["icon060017"] = ColorType.SkyBlue;
		iconDic["icon060018"] = ColorType.Green;
		iconDic["icon060019"] = ColorType.Yellow;
		iconDic["icon060020"] = ColorType.Orange;
		iconDic["icon060021"] = ColorType.Orange;
		iconDic["icon060022"] = ColorType.Gray;
		iconDic["icon060023"] = ColorType.Red;
		iconDic["icon060024"] = ColorType.Orange;
		iconDic["icon060025"] = ColorType.Pink;
		iconDic["icon060026"] = ColorType.Yellow;
		iconDic["icon060027"] = ColorType.SkyBlue;
		iconDic["icon060028"] = ColorType.Green;
		iconDic["icon060029"] = ColorType.Green;
		iconDic["icon060030"] = ColorType.Gray;
		iconDic["icon060031"] = ColorType.Yellow;
		iconDic["icon060032"] = ColorType.Cyan;
		iconDic["icon060033"] = ColorType.Purple;
		iconDic["icon060034"] = ColorType.Gray;
		iconDic["icon060035"] = ColorType.Yellow;
		iconDic["icon060036"] = ColorType.Pink;
		iconDic["icon060037"] = ColorType.Gray;
		iconDic["icon060038"] = ColorType.Red;
		iconDic["icon060039"] = ColorType.Blue;
		iconDic["icon060040"] = ColorType.Red;
		iconDic["icon060041"] = ColorType.Gray;
		iconDic["icon060042"] = ColorType.Yellow;
		iconDic["icon060043"] = ColorType.Yellow;
		iconDic["icon060044"] = ColorType.SkyBlue;

		iconDic["icon070001"] = ColorType.Yellow;
		iconDic["icon070002"] = ColorType.Orange;
		iconDic["icon070003"] = ColorType.Red;
		iconDic["icon070004"] = ColorType.Red;
		iconDic["icon070005"] = ColorType.Pink;
		iconDic["icon070006"] = ColorType.Cyan;
		iconDic["icon070007"] = ColorType.YellowGreen;
		iconDic["icon070008"] = ColorType.Gray;
		iconDic["icon070009"] = ColorType.Orange;
		iconDic["icon070010"] = ColorType.Green;
		iconDic["icon070011"] = ColorType.YellowGreen;
		iconDic["icon070012"] = ColorType.Green;
		iconDic["icon070013"] = ColorType.YellowGreen;
		iconDic["icon070014"] = ColorType.Pink;
		iconDic["icon070015"] = ColorType.Yellow;
		iconDic["icon070016"] = ColorType.Yellow;
		iconDic["icon070017"] = ColorType.Cyan;
		iconDic["icon070018"] = ColorType.Yellow;
		iconDic["icon070019"] = ColorType.SkyBlue;
		iconDic["icon070020"] = ColorType.Orange;
		iconDic["icon070021"] = ColorType.Pink;
		iconDic["icon070022"] = ColorType.Red;
		iconDic["icon070023"] = ColorType.Orange;
		iconDic["icon070024"] = ColorType.Blue;
		iconDic["icon070025"] = ColorType.Pink;
		iconDic["icon070026"] = ColorType.Orange;
		iconDic["icon070027"] = ColorType.Orange;
		iconDic["icon070028"] = ColorType.Orange;
		iconDic["icon070029"] = ColorType.Orange;
		iconDic["icon070030"] = ColorType.Orange;
		iconDic["icon070031"] = ColorType.Red;
		iconDic["icon070032"] = ColorType.Red;
		iconDic["icon070033"] = ColorType.Purple;
		iconDic["icon070034"] = ColorType.Pink;

		iconDic["icon080001"] = ColorType.Yellow;
		iconDic["icon080002"] = ColorType.SkyBlue;
		iconDic["icon080003"] = ColorType.Orange;
		iconDic["icon080004"] = ColorType.Cyan;
		iconDic["icon080005"] = ColorType.Red;
		iconDic["icon080006"] = ColorType.Pink;
		iconDic["icon080007"] = ColorType.Green;
		iconDic["icon080008"] = ColorType.Blue;
		iconDic["icon080009"] = ColorType.Pink;
		iconDic["icon080010"] = ColorType.Purple;
		iconDic["icon080011"] = ColorType.SkyBlue;

		iconDic["icon090001"] = ColorType.Gray;
		iconDic["icon090002"] = ColorType.Orange;
		iconDic["icon090003"] = ColorType.Blue;
		iconDic["icon090004"] = ColorType.Orange;
		iconDic["icon090005"] = ColorType.Red;
		iconDic["icon090006"] = ColorType.Orange;

		iconDic["icon100001"] = ColorType.Gray;
		iconDic["icon100002"] = ColorType.Yellow;
		iconDic["icon100003"] = ColorType.Pink;
		iconDic["icon100004"] = ColorType.YellowGreen;
		iconDic["icon100005"] = ColorType.Purple;
		iconDic["icon100006"] = ColorType.Blue;
		iconDic["icon100007"] = ColorType.Yellow;
		iconDic["icon100008"] = ColorType.YellowGreen;
		iconDic["icon100009"] = ColorType.Orange;
		iconDic["icon100010"] = ColorType.Gray;
		iconDic["icon100011"] = ColorType.SkyBlue;

		iconDic["icon110001"] = ColorType.Red;
		iconDic["icon110002"] = ColorType.Orange;
		iconDic["icon110003"] = ColorType.Green;

		iconDic["icon120001"] = ColorType.YellowGreen;
	}

	/// <summary>
	/// RandomType is not a colour and has no entry in colorDic; showColor treats it as a request
	/// for a random pick from colorTypeList.
	/// </summary>
	public enum ColorType{
		RandomType,
		Green,
		YellowGreen,
		Red,
		Blue,
		Purple,
		Orange,
		Yellow,
		Cyan,
		SkyBlue,
		Gray,
		Pink
	}

	/// <summary>
	/// Sets the target and starts a fade; the colour itself changes over later FixedUpdate calls.
	/// Calling it mid-fade redirects the fade from whatever the material colour is now.
	/// </summary>
	public void showColor(ColorType colorType){
		this.colorType = colorType;
		if(colorType != ColorType.RandomType){
			targetColor = colorDic[colorType];
		}else{
			// The int overload of Random.Range excludes its upper bound, so the index runs from 0
			// to 10 over the eleven types. A pick can repeat the current colour; the next
			// FixedUpdate then finds the target already reached and starts a new wait.
			ColorType type = colorTypeList[Random.Range(0,colorTypeList.Length)];
			targetColor = colorDic[type];
		}
		// Clearing the wait makes any call, random or not, start fading at once instead of sitting
		// out a pending ten-second pause.
		randomWait = false;
		isChange = true;
	}

	/// <summary>
	/// Icon name to palette type, filled in Awake and read only by showIconColor.
	/// </summary>
	private Dictionary<string,ColorType> iconDic;
	/// <summary>
	/// Shows the colour listed for an icon name. A missing or null name, or any other exception in
	/// the lookup, is logged and falls back to SkyBlue, so the background still changes.
	/// </summary>
	public void showIconColor(string name){
		try{
			ColorType type = iconDic[name];
			showColor(type);
		}catch(System.Exception ex){
			Debug.LogException(ex);
			showColor(ColorType.SkyBlue);
		}
	}

	/// <summary>
	/// Runs in one of two modes: waiting between random colours, or stepping the material colour
	/// toward targetColor.
	/// </summary>
	void FixedUpdate(){
		if(randomWait){
			// The wait is measured in GameTime. After more than ten seconds a new random colour is
			// picked, and that call clears randomWait.
			if(GameTime.time - randomDoneTime > 10){
				showColor(ColorType.RandomType);
			}
			return;
		}

		if(isChange == false){
			return;
		}
		Color color = GetComponent<Renderer>().material.color;
		// Each channel moves one thirtieth of its remaining gap per fixed step, an ease-out.
		// Example: red going from 0 toward 0.3 becomes 0.01, then about 0.0197. The gap shrinks by
		// 29/30 each step and falls under 0.01 after about 101 steps, when it is snapped to the
		// target.
		if(!color.Equals(targetColor)){
			color.r += (targetColor.r - color.r) / 30f;
			// Without the snap, the gap only shrinks geometrically, and the exact Equals test
			// above might never pass, so the fade might never end.
			if(Mathf.Abs(targetColor.r - color.r) < 0.01f){
				color.r = targetColor.r;
			}
			color.g += (targetColor.g - color.g) / 30f;
			if(Mathf.Abs(targetColor.g - color.g) < 0.01f){
				color.g = targetColor.g;
			}
			color.b += (targetColor.b - color.b) / 30f;
			if(Mathf.Abs(targetColor.b - color.b) < 0.01f){
				color.b = targetColor.b;
			}
			// Color is a struct, so the edits to the local copy take effect only when they are
			// assigned back to the material.
			GetComponent<Renderer>().material.color = color;
		}else{
			// Target reached: a random cycle starts its ten-second wait, and a fixed colour ends
			// the fade by clearing isChange.
			if(colorType == ColorType.RandomType){
				randomDoneTime = GameTime.time;
				randomWait = true;
			}else{
				isChange = false;
			}
		}
	}
}
