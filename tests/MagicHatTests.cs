/*
 * Covers the magic hat: dropping a block on it, having no hats left, earning hats from points, and
 * the buy and tutorial dialogs. Purchases depend on SoomlaStore.MarketAnswersPaid, which is
 * static, so each test that sets it true sets it back to false.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MagicHatTests {
	/// <summary>
	/// A fresh save starts with 3 hats, so one use leaves the text at 2.
	/// </summary>
	[Fact]
	public void ABlockDroppedOnTheHatBecomesOneSquareForAHat () {
		Session session = Session.Game ();
		session.Run ("drag 1 hat", "wait 1");
		Block block = session.Block (1).GetComponent<Block> ();
		Assert.Equal (new Vector2 (1, 1), block.getMatrixSize ());
		Assert.Equal (1, block.getPointScored ());
		Assert.Equal (block.posInBlockList, block.transform.position);
		Assert.Equal ("2", session.game.textNumMagicHat.text);
		Assert.True (session.game.particleMagicHatApply.GetComponent<ParticleSystem> ().isPlaying);
	}

	[Fact]
	public void WithNoHatsLeftTheBlockGoesBackAndTheBuyDialogOpens () {
		Session session = Session.Game ();
		session.data.numMagicHat = 0;
		GameObject block = session.Block (1);
		session.Run ("drag 1 hat", "wait 1");
		Assert.Equal (block, session.Block (1));
		Assert.Equal (block.GetComponent<Block> ().posInBlockList, block.transform.position);
		Assert.Single (Object.FindObjectsOfType<CanvasBuyMagicHat> ());
	}

	/// <summary>
	/// 998 + 1 + 1 passes 1000. Right after that, the saved count is still 3; after the 1.5 s
	/// animation, the text reads 4. Then 1999 + 1 brings the fifth hat.
	/// </summary>
	[Fact]
	public void EachThousandPointsBringsAHatAfterItsAnimation () {
		Session session = Session.Game ();
		session.game.pointsScored = 998;
		session.Place (1);
		session.Place (1);
		Assert.Equal (3, session.data.numMagicHat);
		session.Run ("wait 1.5");
		Assert.Equal ("4", session.game.textNumMagicHat.text);
		session.game.pointsScored = 1999;
		session.Place (1);
		session.Run ("wait 1.5");
		Assert.Equal (5, session.data.numMagicHat);
	}

	/// <summary>
	/// The first buy, with the market unpaid, leaves 3 hats; the paid one adds 3, giving 6.
	/// </summary>
	[Fact]
	public void TheBuyDialogGivesThreeHatsOnlyWhenTheMarketPaysAndCloses () {
		Session session = Session.Game ().Run ("click GameController ShowCanvasBuyMagicHat", "wait 1", "click CanvasBuyMagicHat ButtonBuyMagicHat");
		Assert.Equal (3, session.data.numMagicHat);
		SoomlaStore.MarketAnswersPaid (true);
		session.Run ("click CanvasBuyMagicHat ButtonBuyMagicHat");
		SoomlaStore.MarketAnswersPaid (false);
		Assert.Equal ("6", session.game.textNumMagicHat.text);
		session.Run ("click CanvasBuyMagicHat ButtonBack", "wait 1");
		Assert.Empty (Object.FindObjectsOfType<CanvasBuyMagicHat> ());
	}

	[Fact]
	public void TheTutorialShowsItsSecondPageThenCloses () {
		Session session = Session.Game ().Run ("click GameController ShowCanvasBuyMagicHat", "wait 1", "click CanvasBuyMagicHat ButtonQuestion", "wait 1",
			"click CanvasMagicHatTutorial ButtonNextPage");
		CanvasMagicHatTutorial tutorial = Object.FindObjectsOfType<CanvasMagicHatTutorial> ().Single ();
		Assert.Equal ("2/2", tutorial.textPage.text);
		Assert.True (tutorial.textContent2.gameObject.activeSelf);
		Assert.False (tutorial.textContent1.gameObject.activeSelf);
		session.Run ("click CanvasMagicHatTutorial ButtonNextPage", "wait 1");
		Assert.False (tutorial);
	}

	/// <summary>
	/// The menu's ButtonNoAds with an unpaid market leaves ads on. The paid one in the buy dialog
	/// turns them off, so the later Corner game over writes no interstitial line.
	/// </summary>
	[Fact]
	public void RemoveAdsTurnsTheInterstitialOffOnlyWhenTheMarketPays () {
		Session session = new Session ().Run ("click CanvasMainMenu ButtonNoAds");
		Assert.True (session.data.isAdmobEnable);
		session.Start ().Run ("click GameController ShowCanvasBuyMagicHat", "wait 1");
		SoomlaStore.MarketAnswersPaid (true);
		session.Run ("click CanvasBuyMagicHat ButtonNoAds");
		SoomlaStore.MarketAnswersPaid (false);
		Assert.False (session.data.isAdmobEnable);
		session.Corner ().Run ("drag 0 0 0", "drag 1 2 2", "wait 3");
		Assert.Equal (GameController.GameState.GameOver, session.game.gameState);
		Assert.DoesNotContain ("interstitial", session.output.ToString ());
	}
}
