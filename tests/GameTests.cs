/*
 * Exercises the game scene built by SceneTest: prefs wiping at start, plugin queries answered from
 * environment settings, the buy and revive prompts with their coin and pause effects, and the
 * tutorial overlay timing. Settings made with Set are cleared after each test, and purchases
 * marked in Yodo1Manager.paid are emptied by Dispose.
 */
using System.IO;
using System.Linq;
using BrisanoInput;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	/// <summary>
	/// Being a property, this reads GameController.instance on each use, so it gives the controller
	/// of the scene built for the current test.
	/// </summary>
	private static GameController game => GameController.instance;

	[Fact]
	public void ClearPlayerPrefsWipesThePrefsWhenTheSceneStarts()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "coins=5");
		Set("PLAYERPREFS_FILE", prefs);
		// One frame of scene start is expected to delete the prefs file named by PLAYERPREFS_FILE.
		Engine.Frame();
		Assert.False(File.Exists(prefs));
	}

	[Fact]
	public void PluginQueriesAnswerThroughTheBridgeFromTheirSettings()
	{
		Set("PAY_getChannelName", "unicom");
		Set("PAY_isHasGift", "true");
		Assert.Equal("unicom", Yodo1AndroidManager.getChannelName());
		Assert.True(Yodo1AndroidManager.isHasGift());
		// No setting is made for isPay, and the test expects false from it.
		Assert.False(Yodo1AndroidManager.isPay(2));
	}

	[Fact]
	public void ShadowsAreOffOnXiaomiModelsOnly()
	{
		Set("DEVICE_MODEL", "Xiaomi MI 6");
		Assert.False(Yodo1AndroidManager.CheckShadowAvailable());
		Set("DEVICE_MODEL", "Pixel 7");
		Assert.True(Yodo1AndroidManager.CheckShadowAvailable());
	}

	[Fact]
	public void PurchasePromptPausesAndAnUnpaidAnswerFailsIt()
	{
		UIToastByBuy buy = game.uiToastByBuy;
		buy.gameObject.SetActive(true);
		buy.setUIToast(2, "GameController", "payMentCallBack");
		Assert.Equal("是否花费6元", buy.upText.text);
		Assert.Equal("购买2880金币吗?", buy.downText.text);
		// Showing the prompt sets Time.timeScale to 0, pausing the game until an answer restores
		// it to 1.
		Assert.Equal(0f, Time.timeScale);

		buy.ButtonYes();
		Engine.Frame();
		Assert.Contains("pay buyCoin1", Log);
		Assert.False(buy.active);
		Assert.Equal("购买失败", buy.upText.text);
		Assert.Equal(1f, Time.timeScale);
		// With nothing in Yodo1Manager.paid, the pay request for buyCoin1 fails and no coins are
		// added.
		Assert.Equal(0, GlobalController.instance.coins);
	}

	[Fact]
	public void PaidCoinsBuyTheReviveThePromptAskedFor()
	{
		// Marking buyCoin1 as paid makes the pay request for item 2, the 2880-coin pack, succeed.
		com.valdedor.Yodo1Manager.Yodo1Manager.paid.Add("buyCoin1");
		UIToastByUI revive = game.uiToastByUI;
		revive.setMessage("revive?", string.Empty, 0, false);
		revive.gameObject.SetActive(true);
		revive.ButtonYes();
		UIToastByBuy buy = game.uiToastByBuy;
		buy.gameObject.SetActive(true);
		buy.setUIToast(2, "GameController", "payMentCallBack");
		buy.ButtonYes();
		Engine.Frame();
		Assert.Equal(2880, GlobalController.instance.coins);
		Assert.Equal("购买成功", buy.upText.text);

		// A second Yes after a successful purchase spends RESURRECTION_PRICE[0] of the 2880 coins
		// on the revive asked for earlier and closes all three popups.
		buy.ButtonYes();
		Assert.Equal(2880 - GameController.RESURRECTION_PRICE[0], GlobalController.instance.coins);
		Assert.Equal(1, game.currentResurrectionTimes);
		Assert.True(game.blackBG.activeSelf);
		Assert.False(revive.active || game.popUpBuyCoins.active || buy.active);
	}

	[Fact]
	public void CmccChannelPaysAtOnceAndOnceWhilePending()
	{
		Set("PAY_getChannelName", "cmcc");
		UIToastByBuy buy = game.uiToastByBuy;
		buy.gameObject.SetActive(true);
		buy.setUIToast(2, "GameController", "payMentCallBack");
		// On the cmcc channel setUIToast pays at once without waiting for Yes, and a second call
		// while that payment is pending sends no second request.
		Assert.False(buy.active);
		buy.setUIToast(2, "GameController", "payMentCallBack");
		Assert.Single(Log.Split('\n'), l => l.Contains("pay buyCoin1"));

		Engine.Frame();
		// After a frame the pending payment is expected to have cleared isPayMM.
		Assert.False(game.isPayMM);
	}

	[Fact]
	public void ReviveIsPaidInCoins()
	{
		GlobalController.instance.coins = 1000;
		UIToastByUI revive = game.uiToastByUI;
		revive.setMessage("revive?", string.Empty, 1, false);
		revive.gameObject.SetActive(true);
		revive.ButtonYes();
		Assert.Equal(1000 - GameController.RESURRECTION_PRICE[0], GlobalController.instance.coins);
		Assert.Equal(1, game.currentResurrectionTimes);
		Assert.True(game.blackBG.activeSelf);
		Assert.False(revive.active);
		Assert.Contains("_Game_Revive_YES1", Log);
	}

	[Fact]
	public void ShortCoinsOpenTheShopAndPauseTheCountdownThatElseEndsTheRun()
	{
		game.score = 40;
		UIToastByUI revive = game.uiToastByUI;
		revive.setMessage("revive?", string.Empty, 0, false);
		revive.gameObject.SetActive(true);
		revive.ButtonYes();
		Assert.True(game.popUpBuyCoins.active);
		// Six seconds with the shop open leave the revive prompt up because its countdown is
		// paused; once the shop closes, another six seconds let it run out, end the run and store
		// the score of 40 as the offline high score.
		Engine.Run(6f);
		Assert.True(revive.active);

		game.popUpBuyCoins.ButtonClose();
		Engine.Run(6f);
		Assert.False(revive.active);
		Assert.Contains("Game over", Log);
		Assert.Equal(40, GlobalController.instance.offlineHighScore);
	}

	[Fact]
	public void TutorialHintSlidesInAndOnlyALaterDragClosesIt()
	{
		TutorialData.levelTutorial = 0;
		GameObject overlay = Engine.objects.First(o => o.name == "TutorialManager");
		TutorialManager tutorial = overlay.GetComponent<TutorialManager>();
		overlay.SetActive(true);
		Engine.Run(0.5f);
		// A drag half a second in, before text1 shows, must not close the overlay.
		InputManager.DragStart(new Vector2(0f, 0f));
		Assert.True(overlay.activeSelf);
		Assert.False(tutorial.text1.active);

		Engine.Run(1f);
		Assert.Equal(6f, tutorial.texture1.transform.position.x);
		Assert.True(tutorial.text1.active);
		InputManager.DragStart(new Vector2(0f, 0f));
		Assert.False(overlay.activeSelf);
	}
}
