/*
 * Drives Bomb mode through Session, mostly with one-cell placements made by Place, and checks
 * where bombs appear, how their count text and warning change, and what clearing one or letting it
 * reach zero does. Bombs and their count texts are found by scanning every live Tile or Text in
 * the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BombTests {
	static Tile[] Bombs () {
		return Object.FindObjectsOfType<Tile> ().Where (tile => tile.isHaveBomb).ToArray ();
	}

	static Text[] BombTexts () {
		return Object.FindObjectsOfType<Text> ().Where (text => text.name == "TextBombCount(Clone)").ToArray ();
	}

	/// <summary>
	/// Of 14 one-cell placements, the fifth puts a bomb at 9. Five more bring it to 4, and one more
	/// brings it to 3, which turns the text red and shows the warning. Three more reach 0. Fourteen
	/// cells at one point each give the best bomb score of 14, and the game-over canvas appears
	/// only after a further wait.
	/// </summary>
	[Fact]
	public void EveryFifthPlacementABombOfNineCountsDownWarnsAtThreeAndExplodesAtZero () {
		Session session = Session.Game ("ButtonBombMode");
		session.Place (4);
		Assert.Empty (Bombs ());
		session.Place (1);
		Tile bomb = Bombs ().Single ();
		Text text = BombTexts ().Single ();
		Assert.Equal ("9", text.text);
		Assert.Contains (Play.Show ().Split ('\n'), row => row.Length == 12 && row.Contains ('9'));
		GameObject warning = bomb.transform.Find ("Bomb 1(Clone)").Find ("BombWarning").gameObject;
		session.Place (5);
		Assert.Equal ("4", text.text);
		Assert.False (warning.activeSelf);
		session.Place (1);
		Assert.Equal (Color.red, text.color);
		Assert.True (warning.activeSelf);
		session.Place (3);
		Assert.Equal (GameController.GameState.GameOver, session.game.gameState);
		Assert.Empty (Object.FindObjectsOfType<CanvasGameOver> ());
		session.Run ("wait 3");
		CanvasGameOver canvas = Object.FindObjectsOfType<CanvasGameOver> ().Single ();
		Assert.Equal ("BOMB EXPLODED", canvas.textMessage.text);
		Assert.Equal (canvas.spriteBombExploded, canvas.mainImage.sprite);
		Assert.Equal (14, session.data.bestScoredBomb);
	}

	[Fact]
	public void ClearingABombsLineRemovesItAndScoresItsCount () {
		Session session = Session.Game ("ButtonBombMode");
		session.Place (5);
		Tile bomb = Bombs ().Single ();
		// Place put the five cells in row 0 of columns 0 to 4, so this finds the bomb's column and
		// its first empty cell, then fills every empty cell after it, leaving that one gap for the
		// last block.
		int column = Enumerable.Range (0, 144).First (k => session.board.matrixFill [k / 12, k % 12] == bomb.gameObject) / 12;
		int row = Enumerable.Range (0, 12).First (j => !session.board.matrixFill [column, j]);
		for (int j = row + 1; j < 12; j++) {
			if (!session.board.matrixFill [column, j]) {
				session.Fill (column, j);
			}
		}
		session.Shape (2, Session.one);
		session.Run ("drag 2 " + column + " " + row, "wait 1");
		// 5 placed cells, plus the gap cell, plus 10 for one cleared line, plus 90, which the test
		// ties to the bomb's count. After the clear, the tile reports 9 again instead of counting
		// down.
		Assert.Equal (5 + 1 + 10 + 90, session.game.pointsScored);
		Assert.Empty (BombTexts ());
		session.Place (1);
		Assert.Equal (9, bomb.bombCount);
	}

	[Fact]
	public void AFifthPlacementThatEmptiesTheBoardSkipsTheBomb () {
		Session session = Session.Game ("ButtonBombMode");
		session.Place (4);
		// Row 0 holds four placed cells; filling columns 4 to 10 and dropping one cell at column
		// 11 clears it, so the fifth placement leaves the board empty and brings no bomb.
		for (int i = 4; i < 11; i++) {
			session.Fill (i, 0);
		}
		session.Shape (1, Session.one);
		session.Run ("drag 1 11 0", "wait 1");
		Assert.Equal (0, session.Filled ());
		Assert.Empty (Bombs ());
		session.Place (5);
		Assert.Single (Bombs ());
	}

	[Fact]
	public void ClassicModeNeverPlacesABomb () {
		Session session = Session.Game ();
		session.Place (5);
		Assert.Empty (Bombs ());
	}
}
