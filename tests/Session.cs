/*
 * Boots a fresh game for each test and drives it by Play commands, with helpers to reshape blocks,
 * fill cells and count filled ones. The tests share static game state, so running them in parallel
 * is turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Session {
	public static int[,] one = { { 1 } };
	public StringWriter output = new StringWriter ();
	public string dataPath;
	int placed;

	public Session (string dataPath = null) {
		this.dataPath = dataPath ?? Directory.CreateTempSubdirectory ().FullName;
		// Clearing GameData's cached instance makes the next getSharedGamedata build it again
		// instead of reusing the previous test's data.
		typeof (GameData).GetField ("sharedGameData", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		BlockRandomData.getSharedInstance ();
		// Everything written to the console lands in output, which tests search for logged lines
		// such as the interstitial one.
		Console.SetOut (output);
		Console.SetError (output);
		Play.Boot (1, this.dataPath);
	}

	public static Session Game (string button = "ButtonClassic") {
		return new Session ().Start (button);
	}

	public Session Start (string button = "ButtonClassic") {
		return Run ("click CanvasMainMenu ButtonPlay", "wait 1", "click CanvasNewGame " + button, "wait 1");
	}

	public Session Run (params string[] lines) {
		foreach (string line in lines) {
			Play.Command (line);
		}
		return this;
	}

	public GameController game {
		get { return GameController.sharedGameController; }
	}

	public Board board {
		get { return game.board.GetComponent<Board> (); }
	}

	public GameData data {
		get { return GameData.getSharedGamedata (); }
	}

	public GameObject Block (int slot) {
		return (GameObject)game.blockList.GetComponent<BlockList> ().listBlocks [slot];
	}

	public void Shape (int slot, int[,] matrix) {
		Block block = Block (slot).GetComponent<Block> ();
		foreach (GameObject cell in block.matrix) {
			UnityEngine.Object.Destroy (cell);
		}
		block.RandomBlock (false, matrix, Color.white);
	}

	public void Place (int count) {
		for (int n = 0; n < count; n++, placed++) {
			// Takes the first slot still holding a block. The cell goes to column placed % 11 and
			// row placed / 11 * 2; for example, placed 11 goes to (0, 2). Eleven cells per row and
			// only every other row mean no line ever fills, so nothing clears.
			int slot = Enumerable.Range (0, 3).First (s => Block (s));
			Shape (slot, one);
			Run ("drag " + slot + " " + placed % 11 + " " + placed / 11 * 2, "wait 0.6");
		}
	}

	public Session Corner () {
		Shape (0, one);
		Shape (1, one);
		Shape (2, new int[,] { { 1, 1 }, { 1, 1 } });
		for (int i = 0; i < 12; i++) {
			for (int j = 0; j < 12; j++) {
				// Leaves empty only (0,0), (0,2), (2,0) and (2,2), no two of which touch, so the
				// two one-cell blocks fit and the 2-by-2 block never does.
				if (i % 2 != 0 || j % 2 != 0 || i > 2 || j > 2) {
					Fill (i, j);
				}
			}
		}
		return this;
	}

	public void Fill (int i, int j) {
		board.SetTileSelected ((GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Prefab/Tile")), i, j);
	}

	public int Filled () {
		int count = 0;
		foreach (GameObject tile in board.matrixFill) {
			count += tile ? 1 : 0;
		}
		return count;
	}
}
