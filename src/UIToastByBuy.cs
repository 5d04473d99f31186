/*
 * Drives a purchase confirmation dialog and its result screen. setUIToast records the requested
 * product on GameController and fills the prompt texts. It then pauses the game through
 * Time.timeScale and chooses which sprites and labels show; on one channel it skips the dialog and
 * calls the payment plugin at once. ButtonYes starts payment with the callback names stored here.
 * setState then switches to success or failure mode and resumes time, and both buttons pass the
 * outcome to the revive popup through reviveLogic.
 */
using System;
using UnityEngine;
using BrisanoInput;

public class UIToastByBuy : BrisanoInput.InputReceiver
{
	private void OnEnable()
	{
		base.RegisterWithInputManager(int.MinValue);
	}

	private void OnDisable()
	{
		base.DeregisterWithInputManager();
	}

	public override bool DragStart(Vector2 position)
	{
		return true;
	}

	/// <summary>
	/// product must lie in 0 to 10, since it indexes the eleven-entry productValue, productDesName
	/// and productName arrays and the plugin's productID list.
	/// </summary>
	public void setUIToast(int product, string gameObjectName, string funName)
	{
		// remindproduct keeps the product first asked for, before any reassignment below; the
		// analytics tags read it later.
		GameController.instance.remindproduct = product;
		if (Application.platform == RuntimePlatform.Android && !Yodo1AndroidManager.isPay(0))
		{
			product = 0;
			gameObjectName = "GameController";
			funName = "payMentCallBack";
		}
		GameController.instance.productID = product;
		this.gameObjectN = gameObjectName;
		this.funN = funName;
		this.buyState = 0;
		// The price line comes from productValue and the item line from productDesName. Both the
		// plain and the gift text pairs get the same strings, and the visibility switch below
		// picks which pair shows.
		string priceText = "是否花费" + this.productValue[product] + "元";
		string itemText = "购买" + this.productDesName[product] + "?";
		this.upText.text = priceText;
		this.downText.text = itemText;
		this.upText1.text = priceText;
		this.downText1.text = itemText;
		this.buttonYesButton.text = "购买";
		this.buttonNoButton.text = "取消";
		// On this channel no dialog appears. An analytics tag is sent, and the plugin is asked to
		// pay unless isPayMM marks a payment as pending. The object then hides itself before time
		// would be paused.
		if (Application.platform == RuntimePlatform.Android && Yodo1AndroidManager.getChannelName().Equals("cmcc"))
		{
			if (GameController.instance.productID == 0)
			{
				// The tag depends on remindproduct: 0 gives the main menu tag, 1 to 3 the shop
				// tag, and 4 to 8 or 10 the character pack tag. 9 sends no tag.
				if (GameController.instance.remindproduct == 0)
				{
					SDKManager.instance.UmengAnalytics("CrossyRoad_MainMenu_PaywallYes");
				}
				else if (GameController.instance.remindproduct >= 0 && GameController.instance.remindproduct <= 3)
				{
					SDKManager.instance.UmengAnalytics("CrossyRoad_Shop_PaywallYes");
				}
				else if ((GameController.instance.remindproduct >= 4 && GameController.instance.remindproduct <= 8) || GameController.instance.remindproduct == 10)
				{
					SDKManager.instance.UmengAnalytics("CrossyRoad_CharacterPack_PaywallYes");
				}
			}
			if (!GameController.instance.isPayMM)
			{
				Yodo1AndroidManager.pay(Yodo1AndroidManager.productID[product], gameObjectName, funName);
				GameController.instance.isPayMM = true;
			}
			base.gameObject.SetActive(false);
			return;
		}
		// Time stays frozen until setState or ButtonNo sets timeScale back to 1.
		Time.timeScale = 0f;
		if (GameController.instance.productID == 0)
		{
			this.upText.gameObject.SetActive(false);
			this.downText.gameObject.SetActive(false);
			this.upText1.gameObject.SetActive(false);
			this.downText1.gameObject.SetActive(false);
			this.jihuoSprite.gameObject.SetActive(true);
			this.giftSprite.gameObject.SetActive(false);
			this.qieSprite.gameObject.SetActive(false);
			this.buyText.gameObject.SetActive(true);
			this.unLockText.gameObject.SetActive(false);
		}
		else if (GameController.instance.productID == 1 || GameController.instance.productID == 2 || GameController.instance.productID == 3 || GameController.instance.productID == 4)
		{
			this.upText.gameObject.SetActive(true);
			this.downText.gameObject.SetActive(true);
			this.upText1.gameObject.SetActive(false);
			this.downText1.gameObject.SetActive(false);
			this.jihuoSprite.gameObject.SetActive(false);
			this.giftSprite.gameObject.SetActive(false);
			this.qieSprite.gameObject.SetActive(false);
			this.buyText.gameObject.SetActive(false);
			this.unLockText.gameObject.SetActive(false);
		}
		else if (GameController.instance.productID == 5 || GameController.instance.productID == 6 || GameController.instance.productID == 7 || GameController.instance.productID == 8 || GameController.instance.productID == 10)
		{
			this.upText.gameObject.SetActive(false);
			this.downText.gameObject.SetActive(false);
			this.upText1.gameObject.SetActive(true);
			this.downText1.gameObject.SetActive(true);
			this.jihuoSprite.gameObject.SetActive(false);
			this.giftSprite.gameObject.SetActive(true);
			this.qieSprite.gameObject.SetActive(false);
			this.buyText.gameObject.SetActive(false);
			this.unLockText.gameObject.SetActive(true);
			// Gift products map to numbered sprite names by subtracting 4, so product 7 selects
			// "gifts3". Product 10 would give "gifts6" and is redirected to "gifts5".
			int spriteIdByName = this.giftSprite.GetSpriteIdByName("gifts" + (GameController.instance.productID - 4));
			if (GameController.instance.productID == 10)
			{
				spriteIdByName = this.giftSprite.GetSpriteIdByName("gifts5");
			}
			this.giftSprite.SetSprite(spriteIdByName);
		}
		else if (GameController.instance.productID == 9)
		{
			this.upText.gameObject.SetActive(false);
			this.downText.gameObject.SetActive(false);
			this.upText1.gameObject.SetActive(false);
			this.downText1.gameObject.SetActive(false);
			this.jihuoSprite.gameObject.SetActive(false);
			this.giftSprite.gameObject.SetActive(false);
			this.qieSprite.gameObject.SetActive(true);
			this.buyText.gameObject.SetActive(true);
			this.unLockText.gameObject.SetActive(false);
		}
		// isCanPause stays false while the prompt is open, and a button that closes the dialog
		// sets it back to true.
		this.yesButton.SetFlash(true);
		this.isCanPause = false;
	}

	/// <summary>
	/// Reactivates the dialog for a payment result and clears isPayMM so a new payment can start.
	/// state 1 means success and state 2 failure; any other value only stores buyState.
	/// </summary>
	public void setState(int state)
	{
		base.gameObject.SetActive(true);
		GameController.instance.isPayMM = false;
		this.buyState = state;
		if (state == 1)
		{
			Time.timeScale = 1f;
			// On these three channels the success screen is skipped and the object just hides.
			if (Application.platform == RuntimePlatform.Android && (Yodo1AndroidManager.getChannelName().Equals("unicom3") || Yodo1AndroidManager.getChannelName().Equals("unicom") || Yodo1AndroidManager.getChannelName().Equals("cmcc")))
			{
				base.gameObject.SetActive(false);
				return;
			}
			this.upText.gameObject.SetActive(true);
			this.downText.gameObject.SetActive(true);
			this.upText1.gameObject.SetActive(false);
			this.downText1.gameObject.SetActive(false);
			this.jihuoSprite.gameObject.SetActive(false);
			this.giftSprite.gameObject.SetActive(false);
			this.qieSprite.gameObject.SetActive(false);
			this.buyText.gameObject.SetActive(false);
			this.unLockText.gameObject.SetActive(false);
			this.upText.text = "购买成功";
			// The reward name is read at the current productID, which may differ from
			// remindproduct after reassignment.
			this.downText.text = "恭喜你获得" + this.productName[GameController.instance.productID];
			this.buttonYesButton.text = "确定";
			this.buttonNoButton.text = "取消";
			this.yesButton.SetFlash(false);
			return;
		}
		else if (state == 2)
		{
			// A failure while the revive popup is open ends the run through reviveLogic(false)
			// before the dialog hides.
			if (GameController.instance.uiToastByUI.active)
			{
				GameController.instance.uiToastByUI.reviveLogic(false);
			}
			Time.timeScale = 1f;
			this.upText.gameObject.SetActive(true);
			this.downText.gameObject.SetActive(true);
			this.upText1.gameObject.SetActive(false);
			this.downText1.gameObject.SetActive(false);
			this.jihuoSprite.gameObject.SetActive(false);
			this.giftSprite.gameObject.SetActive(false);
			this.qieSprite.gameObject.SetActive(false);
			this.buyText.gameObject.SetActive(false);
			this.unLockText.gameObject.SetActive(false);
			base.gameObject.SetActive(false);
			this.upText.text = "购买失败";
			this.downText.text = string.Empty;
			this.buttonYesButton.text = "重试";
			this.buttonNoButton.text = "取消";
			this.yesButton.SetFlash(false);
			return;
		}
	}

	/// <summary>
	/// Closes the dialog and resumes time. After a success (buyState 1), an open revive popup gets
	/// reviveLogic(true), which charges the revive price and counts a revive. In any other state it
	/// gets reviveLogic(false), which ends the game.
	/// </summary>
	public void ButtonNo()
	{
		Time.timeScale = 1f;
		if (GameController.instance.productID == 0)
		{
			if (GameController.instance.remindproduct == 0)
			{
				SDKManager.instance.UmengAnalytics("CrossyRoad_MainMenu_PaywallNo");
			}
			else if (GameController.instance.remindproduct >= 0 && GameController.instance.remindproduct <= 3)
			{
				SDKManager.instance.UmengAnalytics("CrossyRoad_Shop_PaywallNo");
			}
			else if ((GameController.instance.remindproduct >= 4 && GameController.instance.remindproduct <= 8) || GameController.instance.remindproduct == 10)
			{
				SDKManager.instance.UmengAnalytics("CrossyRoad_CharacterPack_PaywallNo");
			}
		}
		if (this.buyState == 1)
		{
			if (GameController.instance.uiToastByUI.active)
			{
				GameController.instance.uiToastByUI.reviveLogic(true);
			}
		}
		else if (GameController.instance.uiToastByUI.active)
		{
			GameController.instance.uiToastByUI.reviveLogic(false);
		}
		this.isCanPause = true;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Acts by buyState. In state 0 it re-pauses time and starts payment on Android, and does
	/// nothing elsewhere. In state 1 it confirms the success screen and revives if the popup is
	/// open. In state 2 it retries payment on Android with the same product and callback.
	/// </summary>
	public void ButtonYes()
	{
		if (this.buyState == 0)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if (GameController.instance.productID == 0)
				{
					if (GameController.instance.remindproduct == 0)
					{
						SDKManager.instance.UmengAnalytics("CrossyRoad_MainMenu_PaywallYes");
					}
					else if (GameController.instance.remindproduct >= 0 && GameController.instance.remindproduct <= 3)
					{
						SDKManager.instance.UmengAnalytics("CrossyRoad_Shop_PaywallYes");
					}
					else if ((GameController.instance.remindproduct >= 4 && GameController.instance.remindproduct <= 8) || GameController.instance.remindproduct == 10)
					{
						SDKManager.instance.UmengAnalytics("CrossyRoad_CharacterPack_PaywallYes");
					}
				}
				Time.timeScale = 0f;
				// gameObjectN and funN come from the last setUIToast call, so this path needs that
				// call first.
				Yodo1AndroidManager.pay(Yodo1AndroidManager.productID[GameController.instance.productID], this.gameObjectN, this.funN);
				return;
			}
		}
		else if (this.buyState == 1)
		{
			if (GameController.instance.uiToastByUI.active)
			{
				GameController.instance.uiToastByUI.reviveLogic(true);
			}
			this.isCanPause = true;
			base.gameObject.SetActive(false);
			return;
		}
		else if (this.buyState == 2 && Application.platform == RuntimePlatform.Android)
		{
			Yodo1AndroidManager.pay(Yodo1AndroidManager.productID[GameController.instance.productID], this.gameObjectN, this.funN);
		}
	}

	public string[] productName = new string[]
	{
		"正版激活",
		"一把金币",
		"一包金币",
		"一箱金币",
		"解锁全部角色",
		"超人礼包",
		"万圣巡礼",
		"墓园之约",
		"疯狂玩具",
		"企鹅礼包",
		"动物园"
	};

	public string[] productDesName = new string[]
	{
		"完整版游戏",
		"600金币吗",
		"2880金币吗",
		"4880金币吗",
		"解锁全部角色",
		"超人礼包",
		"万圣巡礼",
		"墓园之约",
		"疯狂玩具",
		"企鹅礼包",
		"动物园"
	};

	/// <summary>
	/// Prices shown in the prompt, in the same order as productName, productDesName and the
	/// plugin's productID list; all four must keep eleven entries in step.
	/// </summary>
	public float[] productValue = new float[]
	{
		4f,
		2f,
		6f,
		8f,
		15f,
		10f,
		8f,
		5f,
		8f,
		0.1f,
		6f
	};

	public Button yesButton;

	public Button noButton;

	public TextMesh upText;

	public TextMesh downText;

	public TextMesh upText1;

	public TextMesh downText1;

	public TextMesh unLockText;

	public TextMesh buyText;

	public tk2dSprite jihuoSprite;

	public tk2dSprite qieSprite;

	public tk2dSprite giftSprite;

	public TextMesh buttonYesButton;

	public TextMesh buttonNoButton;

	public ParticleSystem ConfettiMachine;

	/// <summary>
	/// 0 while asking, 1 after a successful payment, 2 after a failed one; only setUIToast and
	/// setState write it.
	/// </summary>
	private int buyState;

	public string gameObjectN;

	public string funN;

	public bool isCanPause = true;
}
