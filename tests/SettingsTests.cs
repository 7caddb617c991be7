/*
 * Covers pause, theme, sound, skins, the main menu's other buttons, saving, and the sounds played.
 * Moves go through Session, and saved data is checked by starting a second Session on the first
 * one's dataPath.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests {
	/// <summary>
	/// While paused, a drag places nothing; HidePanelMain closes the pause canvas, and the same
	/// drag then fills a cell.
	/// </summary>
	[Fact]
	public void PauseStopsPlayUntilResumed () {
		Session session = Session.Game ().Run ("click GameController PauseGame", "wait 1");
		Assert.Equal (GameController.GameState.Pause, session.game.gameState);
		session.Shape (0, Session.one);
		session.Run ("drag 0 0 0");
		Assert.Equal (0, session.Filled ());
		session.Run ("click CanvasPause HidePanelMain", "wait 1", "drag 0 0 0");
		Assert.Empty (Object.FindObjectsOfType<CanvasPause> ());
		Assert.Equal (1, session.Filled ());
	}

	/// <summary>
	/// Restart gives an empty board in the Playing state, and home brings back the main menu.
	/// </summary>
	[Fact]
	public void PauseRestartsTheGameOrGoesHome () {
		Session session = Session.Game ();
		session.Place (1);
		session.Run ("click GameController PauseGame", "wait 1", "click CanvasPause RestartGame", "wait 1");
		Assert.Equal (GameController.GameState.Playing, session.game.gameState);
		Assert.Equal (0, session.Filled ());
		session.Run ("click GameController PauseGame", "wait 1", "click CanvasPause BackToHome", "wait 1");
		Assert.Single (Object.FindObjectsOfType<CanvasMainMenu> ());
	}

	/// <summary>
	/// Night colours the board tiles #444444 and day colours them #DADADA. Sound off sets
	/// AudioListener.volume to 0, and sound on sets it back to 1.
	/// </summary>
	[Fact]
	public void PauseTogglesTheThemeRecolouringTheBoardAndTheSound () {
		Session session = Session.Game ().Run ("click GameController PauseGame", "wait 1");
		CanvasPause pause = Object.FindObjectsOfType<CanvasPause> ().Single ();
		SpriteRenderer tile = session.board.matrix [0, 0].GetComponent<SpriteRenderer> ();
		Assert.Equal (Utilities.hexToColor ("#444444"), tile.color);
		session.Run ("click CanvasPause ToogleTheme");
		Assert.True (session.data.isDayMode);
		Assert.Equal (Utilities.hexToColor ("#DADADA"), tile.color);
		Assert.Equal (pause.spriteThemeDay, pause.imgButtonToogleTheme.sprite);
		session.Run ("click CanvasPause ToogleTheme", "click CanvasPause ToogleSound");
		Assert.Equal (Utilities.hexToColor ("#444444"), tile.color);
		Assert.Equal (pause.spriteThemeNight, pause.imgButtonToogleTheme.sprite);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (pause.spriteSoundOff, pause.imgButtonToogleSound.sprite);
		session.Run ("click CanvasPause ToogleSound");
		Assert.Equal (1, AudioListener.volume);
		Assert.False (session.data.isSoundOff);
	}

	[Fact]
	public void TheSettingsDialogChoosesASkin () {
		Session session = new Session ().Run ("click CanvasMainMenu ButtonSettings", "wait 1");
		CanvasSelectSkin dialog = Object.FindObjectsOfType<CanvasSelectSkin> ().Single ();
		// The Image at index 1 among a skin button and its children shows that skin's colour from
		// shapeColors.
		Assert.Equal (BlockRandomData.getSharedInstance ().shapeColors [1], dialog.buttons [1].GetComponentsInChildren<Image> () [1].color);
		session.Run ("click CanvasSelectSkin ButtonSelect 2");
		Assert.Same (ThemeModeController.skins [2], ThemeModeController.currentSkin);
		Assert.Equal (2, session.data.currentSkinIndex);
		// The chosen button turns grey 100 and the others grey 160.
		Assert.Equal (Utilities.getColorFromRGB (100, 100, 100), dialog.buttons [2].GetComponent<Image> ().color);
		Assert.Equal (Utilities.getColorFromRGB (160, 160, 160), dialog.buttons [0].GetComponent<Image> ().color);
		session.Run ("click CanvasSelectSkin ButtonBack");
		Assert.False (dialog);
	}

	/// <summary>
	/// Starting at the second-to-last skin, one step reaches the last and the next wraps to 0,
	/// whose cells and grid use the Square and SquareGrid sprites.
	/// </summary>
	[Fact]
	public void NextSkinWrapsAfterTheLastAndReskinsBoardAndBlocks () {
		Session session = new Session ();
		session.data.currentSkinIndex = ThemeModeController.skins.Length - 2;
		session.Start ().Run ("click GameController ChangeToNextSkin");
		Assert.Equal (ThemeModeController.skins.Length - 1, session.data.currentSkinIndex);
		session.Run ("click GameController ChangeToNextSkin");
		Assert.Equal (0, session.data.currentSkinIndex);
		Assert.Equal ("Square", session.Block (0).GetComponent<Block> ().matrix.Cast<GameObject> ().First (cell => cell).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("SquareGrid", session.board.matrix [0, 0].GetComponent<SpriteRenderer> ().sprite.name);
	}

	/// <summary>
	/// The camera background changes with the day-night toggle and returns after a second toggle.
	/// </summary>
	[Fact]
	public void DayNightFromTheMainMenuFlipsTheThemeAndTheBackground () {
		Session session = new Session ();
		Color night = Camera.main.backgroundColor;
		session.Run ("click CanvasMainMenu ButtonToogleDayNight");
		Assert.True (session.data.isDayMode);
		Assert.NotEqual (night, Camera.main.backgroundColor);
		session.Run ("click CanvasMainMenu ButtonToogleDayNight");
		Assert.Equal (night, Camera.main.backgroundColor);
	}

	/// <summary>
	/// The leaderboard button writes a line to output; the later game over writes no score line
	/// while signed out.
	/// </summary>
	[Fact]
	public void TheLeaderboardAsksTheSignInServiceAndGameOverReportsNothingWhenSignedOut () {
		Session session = new Session ().Run ("click CanvasMainMenu ButtonLeader");
		Assert.Contains ("Social: leaderboard", session.output.ToString ());
		session.Start ().Corner ().Run ("drag 0 0 0", "drag 1 2 2", "wait 1");
		Assert.Equal (GameController.GameState.GameOver, session.game.gameState);
		Assert.DoesNotContain ("Social: score", session.output.ToString ());
	}

	[Fact]
	public void RateOpensTheMarketPage () {
		Session session = new Session ().Run ("click CanvasMainMenu ButtonRate");
		Assert.Contains ("OpenURL market://details?id=com.dorlario.twelvetwelve", session.output.ToString ());
	}

	/// <summary>
	/// Quit writes the save. A Session on the same dataPath reads every value back, and the saved
	/// sound-off sets the volume to 0 at start.
	/// </summary>
	[Fact]
	public void QuitSavesTheGameAndTheNextStartReadsItBack () {
		Session session = Session.Game ();
		session.data.bestScored = 12;
		session.data.numMagicHat = 7;
		session.data.isDayMode = true;
		session.data.currentSkinIndex = 2;
		session.data.isSoundOff = true;
		session.Run ("quit");
		Session next = new Session (session.dataPath);
		Assert.Equal (new[] { 12, 7, 2 }, new[] { next.data.bestScored, next.data.numMagicHat, next.data.currentSkinIndex });
		Assert.True (next.data.isDayMode && next.data.isSoundOff);
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void PausingTheAppSavesAndABrokenSaveGivesTheDefaults () {
		Session session = Session.Game ();
		session.data.numMagicHat = 9;
		// Broadcasting OnApplicationPause with true saves savedGames.gd as JSON in dataPath; an
		// unreadable file gives default data with 3 hats.
		Engine.Broadcast ("OnApplicationPause", true);
		Assert.Contains ("\"numMagicHat\":9", File.ReadAllText (session.dataPath + "/savedGames.gd"));
		File.WriteAllText (session.dataPath + "/savedGames.gd", "{broken");
		Assert.Equal (3, new Session (session.dataPath).data.numMagicHat);
	}

	[Fact]
	public void EachEventPlaysItsClip () {
		Session session = Session.Game ();
		session.Shape (0, Session.one);
		// Column 0 is filled from row 1 on, so the drag to -3 plays returned, and the drop at (0,
		// 0) clears the column, playing the board's two collapse clips.
		for (int j = 1; j < 12; j++) {
			session.Fill (0, j);
		}
		session.Run ("drag 0 -3 0", "drag 0 0 0");
		Assert.Equal (new[] { "newBlocks", "fingerMove", "returned", "fingerMove", "drop" }, AudioManager.AudioSource ().played.Select (clip => clip.name));
		Assert.Equal (new[] { "collapseLevel1_1", "collapseLevel1_2" }, session.game.board.GetComponents<AudioSource> ().SelectMany (source => source.played).Select (clip => clip.name));
		// A new Session lets the button click be heard on its own; Corner's game over then ends
		// with outOfMove and gameOver.
		session = new Session ().Run ("click ButtonAudioSource PlayButtonClicked");
		Assert.Equal ("buttonClicked", Object.FindObjectsOfType<ButtonAudioSource> ().Single ().audioSource.played.Single ().name);
		session.Start ().Corner ().Run ("drag 0 0 0", "drag 1 2 2", "wait 3");
		Assert.Equal (new[] { "outOfMove", "gameOver" }, AudioManager.AudioSource ().played.TakeLast (2).Select (clip => clip.name));
	}
}
