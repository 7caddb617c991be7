/*
 * Runs the game without a display, driven by text commands read from standard input until input
 * ends or quit runs. Boot clears the engine, fixes a 720 by 1280 screen, registers the prefabs and
 * the two scene builders, and loads the main menu. Each command then acts on live objects and
 * advances the engine in fixed frames. Show prints the scene, open canvases, visible labels, board
 * and block slots. The static quit flag ties Main's loop to the quit command, so OnApplicationQuit
 * is broadcast once.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Play {
	/// <summary>
	/// One simulated frame lasts 1/32 s, so "wait 0.5" runs 16 steps.
	/// </summary>
	public const float Frame = 1 / 32f;
	public static bool quit;

	static void Main (string[] args) {
		// This is the index of the flag; the seed is the argument after it, and without the flag
		// the generator stays unseeded.
		int seed = Array.IndexOf (args, "--seed");
		string dataPath = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH")
			?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "1212");
		Boot (seed >= 0 ? int.Parse (args [seed + 1]) : (int?)null, dataPath);
		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
		// Covers input ending without a quit line; if quit already ran, the flag makes this do
		// nothing.
		Command ("quit");
	}

	public static void Boot (int? seed, string dataPath) {
		// Reset comes first so objects, resources and scene builders from an earlier Boot are gone
		// before new ones are registered.
		Engine.Reset ();
		quit = false;
		if (seed.HasValue) {
			UnityEngine.Random.InitState (seed.Value);
		}
		Screen.width = 720;
		Screen.height = 1280;
		Directory.CreateDirectory (dataPath);
		Application.persistentDataPath = dataPath;
		Application.scenes ["MainMenuScene"] = Scenes.MainMenuScene;
		Application.scenes ["GameScene"] = Scenes.GameScene;
		// Must precede any scene load, since GameScene fetches the block and tile prefabs from
		// Resources.
		Scenes.Prefabs ();
		Scenes.Persistent ();
		Engine.Load ("MainMenuScene");
		Engine.Step (Frame);
	}

	public static void Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words [0]) {
		case "click":
			// With several matches, the last one in engine order receives the message.
			MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().LastOrDefault (b => b.GetType ().Name == words [1]);
			if (!target) {
				Console.WriteLine ("nothing holds " + words [1]);
				return;
			}
			target.SendMessage (words [2], words.Length > 3 ? (object)int.Parse (words [3]) : null);
			Engine.Step (Frame);
			break;
		case "drag":
			Drag (int.Parse (words [1]), words.Skip (2).ToArray ());
			break;
		case "wait":
			// Rounds to whole frames: 0.1 s / (1/32) = 3.2 gives 3 steps.
			int frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / Frame);
			for (int i = 0; i < frames; i++) {
				Engine.Step (Frame);
			}
			break;
		case "show":
			Console.Write (Show ());
			break;
		case "quit":
			if (!quit) {
				quit = true;
				Engine.Broadcast ("OnApplicationQuit");
			}
			break;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static void Drag (int slot, string[] to) {
		GameController game = GameController.sharedGameController;
		GameObject block = game ? game.blockList.GetComponent<BlockList> ().listBlocks [slot] as GameObject : null;
		if (!block) {
			Console.WriteLine ("no block in slot " + slot);
			return;
		}
		Block blockScript = block.GetComponent<Block> ();
		Vector3 target = game.hatBounds.transform.position;
		if (to [0] != "hat") {
			Vector3 cell = game.board.GetComponent<Board> ().matrix [0, 0].transform.position;
			// Cell (column, row) is counted from matrix[0,0] with rows going down, then shifted by
			// half the block's extra size so the block's centre matches the cells it covers.
			target = cell + new Vector3 (int.Parse (to [0]) * Board.tileWidth + (blockScript.blockWidth - Board.tileWidth) / 2,
				-int.Parse (to [1]) * Board.tileHeight - (blockScript.blockHeight - Board.tileHeight) / 2);
		}
		// The touch sits below the target by max(half the block height, 1.5 tiles) plus one tile:
		// a one-tile block with tile height 1 gives 1.5 + 1 = 2.5.
		target.y -= Mathf.Max (blockScript.blockHeight * 0.5f, Board.tileHeight * 1.5f) + Board.tileHeight;
		Touch (Camera.main.WorldToScreenPoint (block.transform.position), TouchPhase.Began);
		Touch (Camera.main.WorldToScreenPoint (target), TouchPhase.Moved);
		Touch (Camera.main.WorldToScreenPoint (target), TouchPhase.Ended);
	}

	static void Touch (Vector3 position, TouchPhase phase) {
		var touch = new Touch ();
		touch.position = position;
		touch.phase = phase;
		Input.touches = new Touch[] { touch };
		Engine.Step (Frame);
		Input.touches = new Touch[0];
	}

	public static string Show () {
		var text = new StringBuilder ();
		GameController game = GameController.sharedGameController;
		GameData gameData = GameData.getSharedGamedata ();
		text.AppendLine ("scene: " + Engine.loadedLevel + (game ? "  mode: " + GameController.gameMode + "  state: " + game.gameState : ""));
		text.AppendLine ("open: " + string.Join (" ", UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()
			.Where (b => b is CanvasGame || b is CanvasSelectSkin).Select (b => b.GetType ().Name)));
		text.AppendLine ("theme: " + (gameData.isDayMode ? "day" : "night") + "  sound: " + (gameData.isSoundOff ? "off" : "on"));
		foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text> ().Where (t => t.color.a > 0)) {
			text.AppendLine (label.gameObject.name + ": " + label.text);
		}
		if (!game) {
			return text.ToString ();
		}
		Board board = game.board.GetComponent<Board> ();
		// Each printed line is one board row: '.' is empty, '#' is filled, and a bomb tile shows
		// its count as a digit.
		for (int j = 0; j < board.matrixFill.GetLength (1); j++) {
			for (int i = 0; i < board.matrixFill.GetLength (0); i++) {
				GameObject tile = board.matrixFill [i, j];
				text.Append (!tile ? '.' : tile.GetComponent<Tile> ().isHaveBomb ? (char)('0' + tile.GetComponent<Tile> ().bombCount) : '#');
			}
			text.AppendLine ();
		}
		text.Append ("blocks:");
		for (int slot = 0; slot < 3; slot++) {
			GameObject block = game.blockList.GetComponent<BlockList> ().listBlocks [slot] as GameObject;
			text.Append ("  " + slot + ": " + (block ? Rows (block.GetComponent<Block> ()) : "-"));
		}
		return text.AppendLine ().ToString ();
	}

	/// <summary>
	/// Rows of '#' and '.' joined by '/': a 2 by 2 shape missing its lower right tile prints
	/// "##/#.".
	/// </summary>
	static string Rows (Block block) {
		return string.Join ("/", Enumerable.Range (0, block.matrix.GetLength (1)).Select (j =>
			new string (Enumerable.Range (0, block.matrix.GetLength (0)).Select (i => block.matrix [i, j] ? '#' : '.').ToArray ())));
	}
}
