/*
 * Exposes Unity's Time.time and Time.deltaTime through one static class for game code.
 */
using UnityEngine;

public class GameTime {

	public static float time{
		get{
			return Time.time;
		}
	}

	public static float deltaTime{
		get{
			return Time.deltaTime;
		}
	}

}
