/*
 * Runs the revive offer at the end of a run, with a five-step countdown. setMessage fills the
 * texts, shows the revive price for the current revive count and starts the countdown. Update
 * counts frames and ends the game when the countdown hits zero. ButtonYes pays for a revive from
 * coins, or opens the coin shop and freezes the countdown when coins fall short. reviveLogic lets
 * the purchase dialog finish either way.
 */
using UnityEngine;
using BrisanoInput;

public class UIToastByUI : BrisanoInput.InputReceiver
{
	public void OnEnable()
	{
		base.RegisterWithInputManager(int.MinValue);
	}

	private void OnDisable()
	{
		base.DeregisterWithInputManager();
	}

	public void setMessage(string text1, string text2, int special, bool isPlayParticleSystem)
	{
		this.upText.text = text1;
		this.downText.text = text2;
		this.specialID = special;
		this.yesText.text = "复活";
		this.noText.text = "取消";
		if (isPlayParticleSystem)
		{
			this.ConfettiMachine.Play();
		}
		// specialID 0 and 1 both show the price that RESURRECTION_PRICE holds at the current
		// revive count, so that count must stay inside the table; 0 also replaces the yes label.
		// With any other value no price shows, and ButtonNo only hides the popup.
		if (this.specialID == 0)
		{
			this.yesButton.SetFlash(true);
			this.yesText.text = "不足";
			this.costMoney.text = GameController.RESURRECTION_PRICE[GameController.instance.currentResurrectionTimes] + "@";
			this.costMoney.gameObject.SetActive(true);
		}
		else if (this.specialID == 1)
		{
			this.yesButton.SetFlash(true);
			this.costMoney.text = GameController.RESURRECTION_PRICE[GameController.instance.currentResurrectionTimes] + "@";
			this.costMoney.gameObject.SetActive(true);
		}
		this.timeLeft = 5;
		this.timeWait.text = this.timeLeft + string.Empty;
		// The gap to the offline high score shows only while it is positive: a best of 120 and a
		// score of 95 shows 25.
		if (GlobalController.instance.offlineHighScore - GameController.instance.score > 0)
		{
			this.scoreText.gameObject.SetActive(true);
			this.disText.gameObject.SetActive(true);
			this.scoreText.text = GlobalController.instance.offlineHighScore - GameController.instance.score + string.Empty;
		}
		else
		{
			this.scoreText.gameObject.SetActive(false);
			this.disText.gameObject.SetActive(false);
		}
		this.isStopHeat = false;
	}

	/// <summary>
	/// Hides the popup and closes the coin shop if it is open. true charges the current revive
	/// price and counts the revive; false ends the game and resets the count to 0.
	/// </summary>
	public void reviveLogic(bool isRevive)
	{
		if (isRevive)
		{
			GlobalController.instance.UpdateCoins(-GameController.RESURRECTION_PRICE[GameController.instance.currentResurrectionTimes]);
			GameController.instance.currentResurrectionTimes++;
			GameController.instance.blackBG.SetActive(true);
		}
		else
		{
			GameController.instance.GameOver();
			GameController.instance.currentResurrectionTimes = 0;
		}
		base.gameObject.SetActive(false);
		if (GameController.instance.popUpBuyCoins.active)
		{
			GameController.instance.popUpBuyCoins.ButtonClose();
		}
	}

	public void ButtonNo()
	{
		if (GameController.instance.currentResurrectionTimes == 0)
		{
			SDKManager.instance.UmengAnalytics("CrossyRoad_Game_Revive_NO1");
		}
		else if (GameController.instance.currentResurrectionTimes == 1)
		{
			SDKManager.instance.UmengAnalytics("CrossyRoad_Game_Revive_NO2");
		}
		if (this.specialID == 0 || this.specialID == 1)
		{
			GameController.instance.GameOver();
			GameController.instance.currentResurrectionTimes = 0;
		}
		base.gameObject.SetActive(false);
	}

	public void ButtonYes()
	{
		if (GameController.instance.currentResurrectionTimes == 0)
		{
			SDKManager.instance.UmengAnalytics("CrossyRoad_Game_Revive_YES1");
		}
		else if (GameController.instance.currentResurrectionTimes == 1)
		{
			SDKManager.instance.UmengAnalytics("CrossyRoad_Game_Revive_YES2");
		}
		// Coins equal to the price are enough. The index is read before the increment, so the
		// first revive costs RESURRECTION_PRICE[0].
		if (GlobalController.instance.coins >= GameController.RESURRECTION_PRICE[GameController.instance.currentResurrectionTimes])
		{
			GlobalController.instance.UpdateCoins(-GameController.RESURRECTION_PRICE[GameController.instance.currentResurrectionTimes]);
			GameController.instance.currentResurrectionTimes++;
			GameController.instance.blackBG.SetActive(true);
			base.gameObject.SetActive(false);
			return;
		}
		// The countdown stays frozen while the shop is open; only a new setMessage clears
		// isStopHeat.
		GameController.instance.popUpBuyCoins.gameObject.SetActive(true);
		this.isStopHeat = true;
	}

	public override bool DragStart(Vector2 position)
	{
		return true;
	}

	public void Update()
	{
		if (this.isStopHeat)
		{
			return;
		}
		// heat counts frames and wraps at Application.targetFrameRate, so timeLeft drops about
		// once a second when that rate is met. For the first fifth of each cycle the number
		// pulses. At 60 fps, heat 6 gives a scale of 150 × 0.1 = 15 and heat 8 about 150 × 0.067 ≈
		// 10. From heat 9 the scale stays as it is until the cycle passes 0.2, then returns to 6.
		this.heat++;
		if (this.heat >= Application.targetFrameRate)
		{
			this.heat = 0;
			this.timeLeft--;
			this.timeWait.text = this.timeLeft + string.Empty;
			this.timeWait.scale = new Vector3(6f, 6f, 7.5f);
		}
		else if ((float)this.heat / Application.targetFrameRate >= 0f && (float)this.heat / Application.targetFrameRate <= 0.1)
		{
			if (Application.targetFrameRate > 0.06)
			{
				this.timeWait.scale = new Vector3(150f * this.heat / Application.targetFrameRate, 150f * this.heat / Application.targetFrameRate, 7.5f);
			}
		}
		else if ((float)this.heat / Application.targetFrameRate >= 0.1 && (float)this.heat / Application.targetFrameRate <= 0.2)
		{
			if (0.2f - (float)this.heat / Application.targetFrameRate > 0.06)
			{
				this.timeWait.scale = new Vector3(150f * (0.2f - (float)this.heat / Application.targetFrameRate), 150f * (0.2f - (float)this.heat / Application.targetFrameRate), 7.5f);
			}
		}
		else
		{
			this.timeWait.scale = new Vector3(6f, 6f, 7.5f);
		}
		if (this.timeLeft == 0)
		{
			GameController.instance.GameOver();
			GameController.instance.currentResurrectionTimes = 0;
			base.gameObject.SetActive(false);
		}
	}

	public Button yesButton;

	public Button noButton;

	public TextMesh upText;

	public TextMesh downText;

	public ParticleSystem ConfettiMachine;

	public int specialID;

	public tk2dSlicedSprite yesButtonSprite;

	public TextMesh yesText;

	public TextMesh noText;

	public tk2dTextMesh costMoney;

	public tk2dTextMesh timeWait;

	public TextMesh scoreText;

	public TextMesh disText;

	private int heat;

	private int timeLeft;

	public bool isStopHeat;
}
