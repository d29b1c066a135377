using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the host in the test's process as a new launch of the program would: the game's statics
/// start over, and the data folder and the language are the test's.
/// </summary>
static class Play
{
	public static string newFolder()
	{
		return Directory.CreateTempSubdirectory("pixelplanet").FullName;
	}

	public static unsafe string launch(string dataFolder = null, string culture = "en-US")
	{
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataFolder ?? newFolder());
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		foreach(Type type in typeof(Session).Assembly.GetTypes()){
			foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
				if(!field.IsLiteral && !field.IsInitOnly){
					field.SetValue(null, null);
				}
			}
			// Called directly: ConstructorInfo.Invoke runs a type initializer only once.
			if(type.TypeInitializer != null){
				((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}
		Host.start();
		return Host.screen();
	}

	public static string run(params string[] commands)
	{
		string screen = null;
		foreach(string command in commands){
			screen = Host.run(command);
		}
		return screen;
	}

	public static GameController game
	{
		get { return UnityEngine.Object.FindObjectOfType<GameController>(); }
	}

	/// <summary>
	/// Lets the cloud spin in, then drags it toward these angles and gives it half a second.
	/// </summary>
	public static string turnTo(float x, float y)
	{
		run("wait 1.2");
		return run(FormattableString.Invariant($"drag {(game.rotationY - y) / 3} {(game.rotationX - x) / 3}"), "wait 0.5");
	}

	/// <summary>
	/// A round from the menu's or the result screen's PlayAgain: each picture solved after a wait.
	/// </summary>
	public static string playRound(float waitBeforeSolving = 0)
	{
		string screen = run("click PlayAgain");
		for(int i = 0; i < 10; i++){
			run("wait " + waitBeforeSolving.ToString(CultureInfo.InvariantCulture));
			screen = turnTo(0, 0) + run("wait 3.5");
		}
		return screen;
	}
}
