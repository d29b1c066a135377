/*
 * Shows a bonus score as text and counts it down. setState plays the animation for each State; for
 * Invisible it blanks the text and its glow copies instead. After startReduce, FixedUpdate
 * subtracts a little from the score on each step until complete stops the countdown.
 * addToScoreComplete hands the whole-number score to GameController.
 */
using UnityEngine;

public class BonusText : MonoBehaviour
{
	public enum State{
		Normal,
		PopUp,
		Add,
		Invisible
	}
	public State state;
	private TextMesh textMesh;
	private Animator animator;
	private float score;
	private GameController gameController;
	public TextMesh[] glowTexts;
	/// <summary>
	/// -1 means no countdown is running; FixedUpdate counts down only while this is positive.
	/// </summary>
	private float startReduceTime = -1;

	void Awake()
	{
		textMesh = GetComponent<TextMesh>();
		animator = GetComponent<Animator>();
		gameController = FindObjectOfType<GameController>();
	}

	public void setState(State state)
	{
		this.state = state;

		if(state == State.Normal){
			animator.Play("BonusNormal");
		}else if(state == State.PopUp){
			animator.Play("BonusPopUp");
		}else if(state == State.Add){
			animator.Play("BonusAddToScore");
		}else if(state == State.Invisible){
			textMesh.text = string.Empty;
			for(int i = 0; i < glowTexts.Length; i++){
				glowTexts[i].text = string.Empty;
			}
		}
	}

	public void startReduce()
	{
		startReduceTime = GameTime.time;
	}

	public void complete()
	{
		startReduceTime = -1;
		setState(State.PopUp);
	}

	/// <summary>
	/// Clamps negative values to zero and shows the truncated integer on the main text and on every
	/// glow text.
	/// </summary>
	public void setScore(float score)
	{
		float oldScore = this.score;
		if(score < 0){
			score  = 0;
		}
		this.score = score;
		int i = (int)score;
		textMesh.text = string.Empty + i;
		for(int j = 0; j < glowTexts.Length; j++){
			glowTexts[j].text = string.Empty + i;
		}

		//warning
		if(state == State.Normal){
			// The warning plays in the Normal state when the score crosses a thousand boundary
			// above 1000, or a hundred boundary at or below 1000. Example: 1005 to 1001 gives 1
			// and 1, so nothing plays; 1001 to 997 takes the lower branch with 10 and 9, so it
			// plays. Scores of 9000 and up never warn.
			if(score < 9000){
				int start = (int)(oldScore / 1000f);
				int end = (int)(score / 1000f);
				if(score > 1000){
					if(start != end){
						animator.Play("BonusWarning");
					}
				}else{
					start = (int)(oldScore / 100f);
					end = (int)(score / 100f);
					if(start != end ){
						animator.Play("BonusWarning");
					}
				}
			}
		}
	}

	public int getScore()
	{
		return (int)score;
	}

	public void addToScoreComplete()
	{
		gameController.addToTotalScore((int)score);
	}

	void FixedUpdate()
	{
		if(GameController.paused || state == State.Invisible || gameController.isExit || gameController.isRestart){
			return;
		}

		if(startReduceTime > 0){
			float runTime = GameTime.time - startReduceTime;
			// Amount taken per fixed step: 4 for the first 15 seconds, then 3, 2 and 1, and 0.5
			// from 60 seconds on.
			if(runTime < 15){
				setScore(score - 4 );
			}else if(runTime < 30){
				setScore(score - 3 );
			}else if(runTime < 45){
				setScore(score - 2);
			}else if(runTime < 60){
				setScore(score - 1 );
			}else {
				setScore(score - 0.5f );
			}
		}
	}
}
