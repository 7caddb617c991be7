/*
 * Checks line clearing and its scoring, the idle hint, and game over in Classic mode. Boards are
 * set up with Fill and Shape, moves go through Session.Run, and Corner builds the nearly full
 * board the game-over tests share.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClearHintGameOverTests {
	static int[,] square = { { 1, 1, 1 }, { 1, 1, 1 }, { 1, 1, 1 } };

	/// <summary>
	/// A 3-by-3 block dropped at the corner completes the given numbers of columns and rows, which
	/// the loop pre-fills from index 3 to 11. The bonus runs 10, 30, 60, 100, 150, 210 for one to
	/// six lines. For example, with 3 columns and 1 row the score is 9 + 100, and 9 - 9 - 3 + 3 = 0
	/// of the block's cells stay.
	/// </summary>
	[Theory]
	[InlineData (1, 0, 10)]
	[InlineData (2, 0, 30)]
	[InlineData (3, 0, 60)]
	[InlineData (3, 1, 100)]
	[InlineData (3, 2, 150)]
	[InlineData (3, 3, 210)]
	public void FullLinesClearAndScoreByTheirCount (int columns, int rows, int points) {
		Session session = Session.Game ();
		session.Shape (0, square);
		for (int k = 3; k < 12; k++) {
			for (int line = 0; line < 3; line++) {
				if (line < columns) {
					session.Fill (line, k);
				}
				if (line < rows) {
					session.Fill (k, line);
				}
			}
		}
		GameObject[] filled = session.board.matrixFill.Cast<GameObject> ().Where (tile => tile).ToArray ();
		session.Run ("drag 0 0 0", "wait 1");
		Assert.Equal (9 + points, session.game.pointsScored);
		Assert.Equal (9 - columns * 3 - rows * 3 + columns * rows, session.Filled ());
		// Every tile filled before the drop lies in a cleared line, so none of them may still be
		// alive.
		Assert.Equal (filled.Length - 9 * (columns + rows), filled.Count (tile => tile));
	}

	[Fact]
	public void ARowAndAColumnFilledByOneBlockClearTogether () {
		Session session = Session.Game ();
		session.Shape (0, Session.one);
		// Column 5 gets rows 1 to 11 and row 0 gets every column but 5, so one cell at (5, 0)
		// completes both lines: 1 + 30 points and an empty board.
		for (int k = 1; k < 12; k++) {
			session.Fill (5, k);
			session.Fill ((5 + k) % 12, 0);
		}
		session.Run ("drag 0 5 0", "wait 1");
		Assert.Equal (1 + 30, session.game.pointsScored);
		Assert.Equal (0, session.Filled ());
	}

	[Fact]
	public void AfterTenSecondsWithoutATouchABlockThatFitsPulsesUntilTouched () {
		Session session = Session.Game ();
		GameObject block = session.Block (0);
		Vector3 scale = block.transform.localScale;
		session.Run ("wait 8.5");
		Assert.Equal (scale, block.transform.localScale);
		session.Run ("wait 2");
		Vector3 pulsing = block.transform.localScale;
		session.Run ("wait 0.1");
		Assert.NotEqual (scale, pulsing);
		Assert.NotEqual (pulsing, block.transform.localScale);
		// Column -3 misses the board, so the block goes back; that touch ends the pulsing and
		// restores its scale.
		session.Run ("drag 0 -3 0", "wait 1");
		Assert.Equal (scale, block.transform.localScale);
	}

	/// <summary>
	/// Corner leaves four lone gaps. After the first one-cell block, the other one-cell block still
	/// fits; after the second, only the 2-by-2 block is left and it fits nowhere.
	/// </summary>
	[Fact]
	public void TheGameIsOverOnlyWhenNoBlockFits () {
		Session session = Session.Game ().Corner ().Run ("drag 0 0 0");
		Assert.Equal (GameController.GameState.Playing, session.game.gameState);
		session.Run ("drag 1 2 2");
		Assert.Equal (GameController.GameState.GameOver, session.game.gameState);
	}

	[Fact]
	public void GameOverCountsThePointsUpKeepsTheBestScoreAndRestarts () {
		Session session = Session.Game ().Corner ();
		session.data.bestScored = 1;
		session.Run ("drag 0 0 0", "drag 1 2 2", "wait 2.2");
		CanvasGameOver canvas = Object.FindObjectsOfType<CanvasGameOver> ().Single ();
		Assert.True (canvas.panelMain.activeSelf);
		Assert.NotEqual ("2", canvas.textFinalPoints.text);
		session.Run ("wait 1");
		Assert.Equal ("2", canvas.textFinalPoints.text);
		Assert.Equal (2, session.data.bestScored);
		Assert.Contains ("interstitial", session.output.ToString ());
		session.Run ("click CanvasGameOver RestartGame", "wait 1");
		Assert.False (canvas);
		Assert.Equal (GameController.GameState.Playing, session.game.gameState);
		Assert.Equal (GameController.GameMode.Classic, GameController.gameMode);
		Assert.Equal (0, session.Filled ());
		Assert.Equal ("0", session.game.textPointsScored.text);
		Assert.All (new[] { 0, 1, 2 }, slot => Assert.True (session.Block (slot)));
	}

	[Fact]
	public void GameOverBackToHomeReturnsToTheMainMenu () {
		Session.Game ().Corner ().Run ("drag 0 0 0", "drag 1 2 2", "wait 3", "click CanvasGameOver BackToHome", "wait 1");
		Assert.Single (Object.FindObjectsOfType<CanvasMainMenu> ());
		Assert.Null (GameController.sharedGameController);
	}
}
