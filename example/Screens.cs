// The start's screens: what the engine would load from each scene, laid out in screen pixels
// (800 x 600), with blank placeholder art.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Screen builders by name, for Build, the load command and the scene loader. Build looks a
	/// name up with the indexer, so a missing name throws there, while load and the scene loader
	/// check the name first.
	/// </summary>
	static readonly Dictionary<string, Action> screens = new Dictionary<string, Action>
	{
		["menu"] = Menu, ["dots"] = Dots, ["spelling"] = Spelling, ["puzzle"] = Puzzle, ["reel"] = Reel,
	};

	// Each effect that BoomScript.Bombing loads from Prefabs/.
	static readonly string[] effects = {
		"BoomEffect", "dashes", "flame", "shockwave", "squirl", "shine11", "surprise", "PuzzleEffect", "StarsEffect",
		"SquirlBoxEffect", "PubbleBoxEffect", "alphaBomb_1", "alphaBomb_2", "alphaBomb_3", "alphaBomb_4", "heartBomb",
		"universeBomb", "waterBomb", "cellBomb", "BigBombCells", "BigBombDouble", "BigBombFlame", "BigBombPuzzle",
		"BigBombHearts", "BigBombRose", "RainEffect", "FallingStarsEffect", "FallingHeartsEffect", "FallingBallsEffect",
	};

	// The assets, registered once: effects, letters, quiz pictures and sounds.
	static Host()
	{
		// When a script asks for a scene, it is built at the end of that frame if a screen has
		// that name. Any other name is dropped and the current screen stays.
		Engine.sceneLoader = name => { if (screens.ContainsKey(name)) Build(name); };
		foreach (var e in effects)
			Resources.Register("Prefabs/" + e, new GameObject(e, typeof(ParticleSystem), typeof(DestroyScript)));
		for (int alpha = 1; alpha <= 26; alpha++)
		{
			// There is one template per letter, alpha 1 for A up to 26 for Z. DotsLevels sits on
			// it so that its own stroke table says which dots to lay out.
			var letter = new GameObject("alpha_" + alpha, typeof(RectTransform), typeof(DotsController), typeof(DotsLevels), typeof(BoomScript));
			Add<Image>("paper", letter, 400, 300, 600, 400).gameObject.AddComponent<PaperEvents>();
			var lines = letter.GetComponent<DotsLevels>();
			// Each distinct dot number K across the letter's lines gets one dot_K at x = 40K on
			// the row y = 300. Letter 1 has three lines covering 1 to 8, so its dots run from x 40
			// to 320; letter 13 reaches 10, so x 400. The paper is added first, so it comes before
			// the dots among the children.
			foreach (int k in Enumerable.Range(1, lines.GetNumberOfLines(alpha)).SelectMany(l => lines.GetDotsLine(alpha, l)).Distinct())
				Add<Image>("dot_" + k, letter, 40 * k, 300, 30, 30).gameObject.AddComponent<DotEvents>();
			Resources.Register("Prefabs/alpha/alpha_" + alpha, letter);
		}
		// These are the clip names SoundEngine asks for: intro, effect_1 to effect_14, alpha_1 to
		// alpha_26, and one word_ID for each level id from 1 to the count of
		// GameLevelsScript.words.
		var sounds = new[] { "intro" }.Concat(Enumerable.Range(1, 14).Select(n => "effect_" + n))
			.Concat(Enumerable.Range(1, 26).Select(n => "alpha_" + n)).Concat(Enumerable.Range(1, GameLevelsScript.words.Length).Select(n => "word_" + n));
		foreach (var s in sounds)
			Resources.Register("Sounds/" + s, new AudioClip(s));
		// One 1 x 1 picture per level goes under Quiz/, the folder PrefScript.resFolder names,
		// numbered by level id like the word clips.
		for (int id = 1; id <= GameLevelsScript.words.Length; id++)
			Resources.Register("Quiz/" + id, new Texture2D(1, 1) { name = "quiz_" + id });
	}

	/// <summary>
	/// The position is set after SetParent, so x and y are screen positions whatever the parent's
	/// position: a child at (100, 150) under a parent at (400, 150) gets local x -300. When T is
	/// RectTransform, the returned component is the object's transform, since the GameObject
	/// constructor adds that type only once.
	/// </summary>
	static T Add<T>(string name, GameObject parent, float x, float y, float width = 100, float height = 100) where T : Component
	{
		var g = new GameObject(name, typeof(RectTransform), typeof(T));
		g.transform.SetParent(parent?.transform);
		g.transform.position = new Vector3(x, y);
		((RectTransform)g.transform).sizeDelta = new Vector2(width, height);
		return g.GetComponent<T>();
	}

	/// <summary>
	/// Makes a 600 x 400 image at the centre, with each named child a 100 x 100 image on top of it.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, params string[] images)
	{
		var panel = Add<Image>(name, parent, 400, 300, 600, 400).gameObject;
		foreach (var image in images)
			Add<Image>(image, panel, 400, 300);
		// Panels start hidden. While inactive, they and their children are left out of Snapshot,
		// Find and the frames' script calls until a script shows them.
		panel.SetActive(false);
		return panel;
	}

	// The main camera holds the screen's scripts, as their Camera.main.GetComponent calls expect.
	static GameObject Camera(params Type[] scripts)
	{
		// The engine's own components come first because AddComponent sends Awake to each as it is
		// added, so a script's Awake finds only the components listed before it. Fields the screen
		// builders set afterwards are in place by Start, which runs in Build's first frame.
		var camera = new GameObject("Main Camera", new[] { typeof(Camera), typeof(AudioSource), typeof(PrefScript), typeof(SoundEngine) }.Concat(scripts).ToArray());
		camera.tag = "MainCamera";
		return camera;
	}

	/// <summary>
	/// A root the size of the screen, centred, which holds all of a screen's UI.
	/// </summary>
	static GameObject Canvas() => Add<Canvas>("Canvas", null, 400, 300, 800, 600).gameObject;

	/// <summary>
	/// Shared by the Dots and Spelling screens, whose cameras must hold TimerEngine and
	/// ScoreEngine. The three stars (x 300, 400 and 500) and the won word sit inside the won panel,
	/// so they show only with it. ScoreEngine.SetScore shows the first one to three stars.
	/// </summary>
	static void Engines(GameObject camera, GameObject canvas, GameObject wonPanel)
	{
		camera.GetComponent<TimerEngine>().timerText = Add<Text>("Timer", canvas, 60, 560);
		var score = camera.GetComponent<ScoreEngine>();
		score.scoreText = Add<Text>("Tries", canvas, 160, 560);
		score.wonText = Add<Text>("Word", wonPanel, 400, 450);
		score.stars = Enumerable.Range(1, 3).Select(n => Add<Image>("Star_" + n, wonPanel, 200 + 100 * n, 350).gameObject).ToArray();
	}

	static void Menu()
	{
		var main = Camera(typeof(mainScript)).GetComponent<mainScript>();
		var canvas = Canvas();
		main.soundBtnImage = Add<Image>("SoundButton", canvas, 740, 540);
		// Index 0 is the off picture and index 1 the on picture, matching PrefScript's sound mode,
		// where 1 is on and 0 is off.
		main.soundSprite = new[] { new Sprite { name = "sound_off" }, new Sprite { name = "sound_on" } };
		main.totalScore = Add<Text>("TotalStars", canvas, 400, 540);
		main.parentPanel = Panel("ParentPanel", canvas);
		// Nine 50 x 50 buttons, from x 205 to 645 in steps of 55, hidden inside ParentPanel.
		main.answerBtn = Enumerable.Range(1, 9).Select(n => Add<Button>("Answer_" + n, main.parentPanel, 150 + 55 * n, 300, 50, 50)).ToArray();
	}

	static void Dots()
	{
		var camera = Camera(typeof(DotsPlayScript), typeof(TimerEngine), typeof(ScoreEngine), typeof(GameLevelsScript), typeof(BoomScript));
		var play = camera.GetComponent<DotsPlayScript>();
		var canvas = Canvas();
		play.canvas = canvas.GetComponent<Canvas>();
		play.quizImage = Add<Image>("QuizImage", canvas, 400, 540);
		play.answerText = Add<Text>("Answer", canvas, 560, 540);
		play.answerText.gameObject.AddComponent<Animator>();
		play.alphaPanel = Add<RectTransform>("AlphaPanel", canvas, 0, 0).gameObject;
		play.handHelp = Panel("HelpHand", canvas);
		play.wonPanel = Panel("WonPanel", canvas);
		play.stopPanel = Panel("StopPanel", canvas);
		play.lostPanel = Panel("LostPanel", canvas);
		play.pauseButton = Add<Button>("PauseButton", canvas, 740, 540);
		Engines(camera, canvas, play.wonPanel);
	}

	// Seven tiles, each in its slot, and seven drop boxes, each with its answer text as child 0.
	static void Spelling()
	{
		var camera = Camera(typeof(FoodPlayScript), typeof(ColorScript), typeof(TimerEngine), typeof(ScoreEngine), typeof(GameLevelsScript), typeof(BoomScript));
		var play = camera.GetComponent<FoodPlayScript>();
		var canvas = Canvas();
		var tiles = Add<RectTransform>("Tiles", canvas, 400, 150).gameObject;
		var boxes = Add<RectTransform>("Boxes", canvas, 400, 350).gameObject;
		// There are seven of each because that is the length of the longest word in
		// GameLevelsScript.words, RAINBOW.
		play.alphaSlots = new GameObject[7];
		play.alphaSprites = new Image[7];
		play.dropBoxes = new GameObject[7];
		play.alphaAnswers = new Text[7];
		for (int n = 0; n < 7; n++)
		{
			// Slot n sits at x 100 + 100n (100 to 700), and its draggable tile sits at the same
			// point, so the tile's local position is zero. The box above it, at y 350, holds its
			// answer text as the first child and starts hidden.
			play.alphaSlots[n] = Add<RectTransform>("slot_" + (n + 1), tiles, 100 + 100 * n, 150).gameObject;
			play.alphaSprites[n] = Add<Image>("tile", play.alphaSlots[n], 100 + 100 * n, 150, 80, 80);
			play.alphaSprites[n].gameObject.AddComponent<CanvasGroup>();
			play.alphaSprites[n].gameObject.AddComponent<DragEngine>();
			play.dropBoxes[n] = Add<Image>("box_" + (n + 1), boxes, 100 + 100 * n, 350, 90, 90).gameObject;
			play.dropBoxes[n].AddComponent<DockScript>();
			play.alphaAnswers[n] = Add<Text>("answer", play.dropBoxes[n], 100 + 100 * n, 350, 10, 10);
			play.dropBoxes[n].SetActive(false);
		}
		// Sprite n is the letter 'A' + n, so the indices from GetLevel (0 = A) pick a word's
		// tiles; for CAT, 2, 0 and 19 give C, A and T.
		play.alphas = Enumerable.Range(0, 26).Select(n => new Sprite { name = "" + (char)('A' + n) }).ToArray();
		play.handHelp = Panel("HelpHand", canvas);
		play.quizPanel = Panel("QuizPanel", canvas, "QuizButton");
		play.stopPanel = Panel("StopPanel", canvas, "QuizButton");
		play.lostPanel = Panel("LostPanel", canvas, "QuizButton");
		play.wonPanel = Panel("WonPanel", canvas, "FoodImage");
		play.pauseButton = Add<Button>("PauseButton", canvas, 740, 540);
		Engines(camera, canvas, play.wonPanel);
	}

	// Four boxes tagged dropbox and four tiles tagged tile on a floor as large as the screen; the
	// floor takes drops too. tile_N belongs in box_N.
	static void Puzzle()
	{
		var play = Camera(typeof(PuzzlePlayScript)).GetComponent<PuzzlePlayScript>();
		var canvas = Canvas();
		var floor = Add<Image>("Floor", canvas, 400, 300, 800, 600).gameObject;
		floor.AddComponent<PuzzleDockScript>();
		play.boxes = new GameObject[4];
		play.tiles = new GameObject[4];
		for (int n = 0; n < 4; n++)
		{
			// The boxes sit at x 350, 450, 550 and 650 on y 400.
			play.boxes[n] = Add<Image>("box_" + (n + 1), floor, 250 + 100 * n, 400).gameObject;
			play.boxes[n].tag = "dropbox";
			play.boxes[n].AddComponent<PuzzleDockScript>();
		}
		for (int n = 0; n < 4; n++)
		{
			// The tiles sit at x 550, 450, 350 and 250 on y 150, so only tile_2 starts straight
			// below its own box. All tiles start as the floor's children, so
			// PuzzlePlayScript.CheckScore, which needs tile_N's parent to be box_N, fails until
			// drops move them.
			play.tiles[n] = Add<Image>("tile_" + (n + 1), floor, 550 - 100 * n, 150).gameObject;
			play.tiles[n].tag = "tile";
			play.tiles[n].AddComponent<CanvasGroup>();
			play.tiles[n].AddComponent<PuzzleDragEngine>();
		}
		play.wonPanel = Panel("WonPanel", canvas);
	}

	// The reel round the screen's centre, its nine numbers 40 degrees apart.
	static void Reel()
	{
		var camera = Camera(typeof(MathReel1Script), typeof(BoomScript), typeof(ColorScript));
		var script = camera.GetComponent<MathReel1Script>();
		// The reel is a root object outside the canvas, and its collider is a circle of radius 250
		// around (400, 300).
		script.reel = new GameObject("Reel", typeof(SpriteRenderer), typeof(CircleCollider2D));
		script.reel.transform.position = new Vector3(400, 300);
		script.reel.GetComponent<CircleCollider2D>().radius = 250;
		script.numbers = Enumerable.Range(0, 9).Select(n =>
		{
			var number = new GameObject("number_" + n, typeof(SpriteRenderer));
			number.transform.SetParent(script.reel.transform);
			// Rotating (0, 200) by -40n degrees about z turns clockwise from the top. number_0
			// lands at (400, 500) in the world and number_1 at about (529, 453), and nine steps of
			// 40 make the full circle. The position is set after SetParent, so it is relative to
			// the reel.
			number.transform.localPosition = Quaternion.Euler(0, 0, -40 * n) * new Vector3(0, 200);
			return number;
		}).ToArray();
		// Three of the effect templates registered by the static constructor, which has already
		// run before any screen is built.
		camera.GetComponent<BoomScript>().boomPrefabs = new[] { "BoomEffect", "flame", "shockwave" }.Select(e => (GameObject)Resources.Load("Prefabs/" + e)).ToArray();
	}
}
