/*
 * Checks the start of the game: the main menu sliding in, a new game in each mode, placing blocks,
 * drops that fail, and refilling the three slots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void StartShowsTheMainMenuSlidingItsPanelIn () {
		Session session = new Session ();
		CanvasMainMenu menu = Object.FindObjectsOfType<CanvasMainMenu> ().Single ();
		Assert.True (menu.panelMain.transform.position.y > Screen.height);
		session.Run ("wait 1");
		// The panel starts above the screen and after a second rests at half the screen height,
		// compared to two decimal places.
		Assert.Equal (Screen.height / 2f, menu.panelMain.transform.position.y, 2);
		Assert.StartsWith ("scene: MainMenuScene", Play.Show ());
	}

	/// <summary>
	/// Each mode shows its own best score, classic 42 or bomb 7, both set before the start.
	/// </summary>
	[Theory]
	[InlineData ("ButtonClassic", GameController.GameMode.Classic, "42")]
	[InlineData ("ButtonBombMode", GameController.GameMode.Bomb, "7")]
	public void NewGameStartsTheChosenModeWithItsBestScore (string button, GameController.GameMode mode, string best) {
		Session session = new Session ();
		session.data.bestScored = 42;
		session.data.bestScoredBomb = 7;
		session.data.numMagicHat = 5;
		session.Start (button);
		Assert.Equal (mode, GameController.gameMode);
		Assert.Equal (best, session.game.textBestScore.text);
		Assert.Equal ("5", session.game.textNumMagicHat.text);
		Assert.Equal ("0", session.game.textPointsScored.text);
		// matrix holds the 144 background tiles of the 12-by-12 board, while matrixFill holds
		// placed tiles and starts empty.
		Assert.Equal (144, session.board.matrix.Cast<GameObject> ().Count (tile => tile));
		Assert.Equal (0, session.Filled ());
		Assert.All (new[] { 0, 1, 2 }, slot => Assert.True (session.Block (slot)));
	}

	[Fact]
	public void PlacingABlockFillsItsCellsAndScoresThem () {
		Session session = Session.Game ();
		Block block = session.Block (0).GetComponent<Block> ();
		int cells = block.getPointScored ();
		session.Run ("drag 0 2 3", "wait 1");
		Assert.Equal (cells, session.game.pointsScored);
		Assert.Equal (cells.ToString (), session.game.textPointsScored.text);
		// Each of the block's cells lands on the board cell offset by the drop point (2, 3), and
		// only those cells are filled.
		for (int i = 0; i < block.matrix.GetLength (0); i++) {
			for (int j = 0; j < block.matrix.GetLength (1); j++) {
				Assert.Equal (block.matrix [i, j] != null, session.board.matrixFill [2 + i, 3 + j] != null);
			}
		}
	}

	[Fact]
	public void ABlockDroppedOffTheBoardOrOnFilledCellsGoesBack () {
		Session session = Session.Game ();
		session.Shape (0, Session.one);
		session.Shape (1, Session.one);
		// The second one-cell block, dropped on the filled (0, 0), goes back to its list position,
		// as it does when dropped at column -3. Only the first cell scores.
		session.Run ("drag 0 0 0", "drag 1 0 0", "wait 1");
		GameObject block = session.Block (1);
		Assert.Equal (block.GetComponent<Block> ().posInBlockList, block.transform.position);
		session.Run ("drag 1 -3 0", "wait 1");
		Assert.Equal (block.GetComponent<Block> ().posInBlockList, block.transform.position);
		Assert.Equal (1, session.game.pointsScored);
		Assert.Equal (1, session.Filled ());
	}

	[Fact]
	public void PlacingAllThreeBlocksBringsThreeNewOnes () {
		Session session = Session.Game ();
		GameObject[] first = { session.Block (0), session.Block (1), session.Block (2) };
		foreach (int slot in new[] { 0, 1, 2 }) {
			session.Shape (slot, Session.one);
			session.Run ("drag " + slot + " " + slot + " 0");
		}
		Assert.Equal (3, session.game.pointsScored);
		// Placing the third block refills all three slots with new objects.
		Assert.All (new[] { 0, 1, 2 }, slot => Assert.True (session.Block (slot) && session.Block (slot) != first [slot]));
	}
}
