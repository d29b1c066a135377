// The console host: it does the engine's part. It builds the prefabs and the scene that the game's
// scripts look up, loads the scene on the engine stand-in, runs the frames and turns typed commands
// into clicks, drags, touches, keys and application pauses, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		// The first screen is printed before any command is read, so the transcript opens on the
		// launch state.
		start();
		Console.WriteLine(screen());
		string line;
		// The loop ends when input runs out or Engine.quit is set; once quit is set, no further
		// line is read.
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			// Each command is echoed so that every screen in the transcript follows the command
			// that produced it.
			Console.WriteLine("> " + line);
			Console.WriteLine(run(line));
		}
	}

	/// <summary>
	/// Builds the prefabs and the scene, loads it and runs one frame.
	/// </summary>
	public static void start()
	{
		// The prefabs are registered before the scene is loaded, so they are in place by the first
		// frame.
		Resources.register("TilePlane", tilePlane());
		Resources.register("SocialManager", create("SocialManager", typeof(SocialManager)));

		GameObject camera = create("Main Camera", typeof(Camera));
		camera.transform.position = new Vector3(0, 0, -40);

		GameObject gameObject = create("GameController", typeof(GameController), typeof(AudioSource));
		GameController game = gameObject.GetComponent<GameController>();
		// Each CN field gets a separate build rather than the same object as its plain field.
		game.menuPrefab = menu();
		game.menuPrefabCN = menu();
		game.resultPrefab = result();
		game.resultPrefabCN = result();
		game.imageLibPrefab = imageLibrary();
		game.imageLibPrefabCN = imageLibrary();
		game.howToPlayPrefab = howToPlay();
		game.howToPlayPrefabCN = howToPlay();
		game.pausePanelPrefab = pausePanel();
		game.pausePanelPrefabCN = pausePanel();
		game.pauseBtnPrefab = pauseButton();
		game.pauseBtnPrefabCN = pauseButton();
		game.menuSound = new AudioClip { name = "menuSound" };
		game.gameSound = new AudioClip { name = "gameSound" };

		GameObject imageContainer = create("ImageContainer", typeof(ImageContainer));
		child(imageContainer, "Text", typeof(TextMesh));
		child(imageContainer, "Image", typeof(MiniImage)).GetComponent<MiniImage>().miniImageTilePrefab = create("MiniImageTile", typeof(Renderer));

		GameObject scoreContainer = create("ScoreContainer", typeof(ScoreContainer));
		child(scoreContainer, "ScoreText", typeof(TextMesh));

		GameObject bonusText = animated("BonusText", "BonusPopUp", "addToScoreComplete", typeof(BonusText), typeof(TextMesh));
		// The glow list is an empty array rather than null.
		bonusText.GetComponent<BonusText>().glowTexts = new TextMesh[0];

		GameObject bgController = create("BGController", typeof(BGController));
		// Four background tiles, each nested BGTile > BGTilePlane > Plane1 with a Renderer.
		for(int i = 0; i < 4; i++){
			child(child(child(bgController, "BGTile", typeof(BGTile)), "BGTilePlane"), "Plane1", typeof(Renderer));
		}

		GameObject effectSound = create("EffectSound", typeof(EffectSound), typeof(AudioSource));
		EffectSound effects = effectSound.GetComponent<EffectSound>();
		effects.tapSound = new AudioClip { name = "tap" };
		effects.successSound = new AudioClip { name = "success" };
		effects.gameOverSound = new AudioClip { name = "gameOver" };

		GameObject flag = create("CrossPromotionFlag", typeof(CrossPromotionFlag), typeof(Animator));
		child(flag, "Icon", typeof(Renderer));

		// Flag, Flag2, HintLine and HintCircle carry no components and are found by name only.
		Engine.load(camera, gameObject, imageContainer, scoreContainer, bonusText,
			create("Flag"), create("Flag2"), create("HintLine"), create("HintCircle"),
			bgController, create("BGColor", typeof(BGColor), typeof(Renderer)), effectSound,
			create("DashStats", typeof(DashStats)), flag);
		// One frame runs here, so the first screen already shows the state after launch.
		Engine.frame();
	}

	/// <summary>
	/// Runs one typed command, at least one frame, and gives the screen after it.
	/// </summary>
	public static string run(string line)
	{
		// With RemoveEmptyEntries, repeated spaces make no empty words. An empty line gives an
		// empty command and gets the usage text.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		if(command == "click"){
			// Several objects can share a name, such as PlayAgain in both Menu and Result. The
			// last match in Engine.objects is clicked.
			GameObject target = Engine.objects.FindLast(o => o.name == words[1]);
			if(target == null){
				return "no object named " + words[1];
			}
			Engine.click(target);
		}else if(command == "drag"){
			Engine.drag(number(words[1]), number(words[2]));
		}else if(command == "touch"){
			Engine.touch(number(words[1]), number(words[2]));
		}else if(command == "wait"){
			// This loop runs one frame fewer than round(seconds / deltaTime) because the frame
			// below adds the last one. With a deltaTime of 0.02, "wait 1" runs 49 frames here plus
			// 1 below. It stops early if the game quits.
			for(int i = 1; i < Math.Round(number(words[1]) / Time.deltaTime) && !Engine.quit; i++){
				Engine.frame();
			}
		}else if(command == "key"){
			// Enum.Parse is case-sensitive here, so a name that is not a KeyCode member throws.
			Engine.key(Enum.Parse<KeyCode>(words[1]));
		}else if(command == "background" || command == "foreground"){
			// OnApplicationPause gets true for "background" and false for "foreground".
			Engine.sendToAll("OnApplicationPause", command == "background");
		}else{
			return "commands: click NAME, drag DX DY, touch DX DY, wait SECONDS, key NAME, background, foreground";
		}
		// No frame runs after quit, so nothing advances past it.
		if(!Engine.quit){
			Engine.frame();
		}
		return screen();
	}

	/// <summary>
	/// The visible texts, the animation states, the cloud's rotation, the music, and what the engine
	/// showed once since the last command.
	/// </summary>
	public static string screen()
	{
		List<string> lines = new List<string>();
		foreach(TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>()){
			// Texts that are hidden or empty are left out.
			if(text.GetComponent<Renderer>().enabled && !string.IsNullOrEmpty(text.text)){
				lines.Add(text.name + ": " + text.text);
			}
		}
		foreach(Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>()){
			// An Animator whose state is null is left out.
			if(animator.state != null){
				lines.Add(animator.name + " [" + animator.state + "]");
			}
		}
		GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
		// The invariant culture keeps a dot as the decimal sign, even when a test switches
		// CurrentCulture to zh-CN.
		lines.Add(FormattableString.Invariant($"rotation: {game.rotationX:0.0} {game.rotationY:0.0}"));
		AudioSource music = game.GetComponent<AudioSource>();
		lines.Add("music: " + (music.clip == null ? "none" : music.clip.name) + " volume " + music.volume);
		// Clearing shown means each screen lists only what the engine showed since the previous
		// screen.
		lines.AddRange(Engine.shown);
		Engine.shown.Clear();
		// "quit" is always the last line; tests check it with EndsWith.
		if(Engine.quit){
			lines.Add("quit");
		}
		return string.Join(Environment.NewLine, lines);
	}

	private static float number(string word)
	{
		// Parsing uses the invariant culture, so "0.5" and "-52.5" read the same under any
		// CurrentCulture.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static GameObject create(string name, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		foreach(Type type in components){
			obj.AddComponent(type);
		}
		return obj;
	}

	private static GameObject child(GameObject parent, string name, params Type[] components)
	{
		GameObject obj = create(name, components);
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// An object with an Animator whose state, when its clip ends, sends that message.
	/// </summary>
	private static GameObject animated(string name, string state, string message, params Type[] components)
	{
		GameObject obj = create(name, components);
		// When the clip of that state ends, the Animator sends the message to the object.
		obj.AddComponent<Animator>().events[state] = message;
		return obj;
	}

	private static GameObject button(GameObject parent, string name, Type component)
	{
		// A button is also a TextMesh, so its label appears on the screen under the button's name.
		return child(parent, name, typeof(TextMesh), typeof(Button), component);
	}

	private static GameObject tilePlane()
	{
		GameObject tile = create("TilePlane", typeof(Tile));
		child(tile, "Plane1", typeof(Renderer), typeof(ParticleSystem));
		return tile;
	}

	private static GameObject menu()
	{
		// At the end of its hide clip the menu gets "remove". Result and ImageLibrary do the same,
		// and tests expect them gone afterwards.
		GameObject menu = animated("Menu", "MenuHide", "remove", typeof(MenuContainer));
		child(menu, "NameLabel", typeof(TextMesh));
		button(menu, "PlayAgain", typeof(PlayAgain));
		button(menu, "Highscore", typeof(HighscoreBtn));
		button(menu, "ImageLib", typeof(ImageLibraryBtn));
		button(menu, "SoundBtn", typeof(SoundBtn));
		return menu;
	}

	private static GameObject result()
	{
		GameObject result = animated("Result", "ResultHide", "remove", typeof(ResultContainer));
		child(result, "ScoreLabel", typeof(TextMesh));
		child(result, "NewHighscore", typeof(TextMesh));
		child(result, "ScoreText", typeof(TextMesh));
		button(result, "PlayAgain", typeof(PlayAgain));
		button(result, "Highscore", typeof(HighscoreBtn));
		button(result, "ImageLib", typeof(ImageLibraryBtn));
		button(result, "ToMenu", typeof(BackToMenuBtn));
		return result;
	}

	private static GameObject imageLibrary()
	{
		GameObject library = animated("ImageLibrary", "ImageLibHide", "remove", typeof(ImageLibraryContainer));
		library.GetComponent<ImageLibraryContainer>().imagePrefab = create("LibraryImage", typeof(Renderer));
		// This bare child has the same name as the ImageLib buttons of the menu and result. "click
		// ImageLib" takes whichever comes last.
		child(library, "ImageLib");
		button(library, "Back", typeof(ImageLibraryBackBtn));
		child(library, "ProgressText", typeof(TextMesh));
		return library;
	}

	private static GameObject howToPlay()
	{
		GameObject howToPlay = create("HowToPlay", typeof(HowToPlay), typeof(Animator));
		for(int i = 0; i < 4; i++){
			child(howToPlay, "HowToPlay" + i, typeof(TextMesh));
		}
		return howToPlay;
	}

	private static GameObject pausePanel()
	{
		GameObject panel = create("PausePanel", typeof(PausePanel), typeof(Animator));
		button(panel, "ContinueGameBtn", typeof(ContinueGameBtn));
		button(panel, "RestartGameBtn", typeof(RestartGameBtn));
		button(panel, "ExitToMenu", typeof(ExitToMenuBtn));
		return panel;
	}

	private static GameObject pauseButton()
	{
		GameObject container = create("PauseBtnContainer", typeof(Animator));
		button(container, "PauseBtn", typeof(PauseBtn));
		return container;
	}
}
