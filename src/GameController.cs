using UnityEngine;

/// <summary>
/// The game scene's controller: the run's score and revives, the dialogs the scene hands it, and
/// the receiver of the payment plug-in's answer.
/// </summary>
public class GameController : MonoBehaviour
{
	private void Awake()
	{
		GameController.instance = this;
		// Every other call to the payment plug-in needs init first.
		Yodo1AndroidManager.init();
	}

	public void GameOver()
	{
		Debug.Log("Game over, score " + this.score);
		if (this.score > GlobalController.instance.offlineHighScore)
		{
			GlobalController.instance.offlineHighScore = this.score;
		}
	}

	/// <summary>
	/// The plug-in's answer to pay: "1" paid, "2" failed. A paid coin product adds its coins.
	/// </summary>
	public void payMentCallBack(string state)
	{
		int result = int.Parse(state);
		if (result == 1 && this.productID >= 1 && this.productID <= 3)
		{
			GlobalController.instance.UpdateCoins(GameController.PRODUCT_COINS[this.productID]);
		}
		this.uiToastByBuy.setState(result);
	}

	public static GameController instance;

	/// <summary>
	/// Coin price of the first and of the second revive in a run.
	/// </summary>
	public static int[] RESURRECTION_PRICE = new int[]
	{
		300,
		600
	};

	/// <summary>
	/// Coins of products 1 to 3, as the purchase dialog names them.
	/// </summary>
	private static int[] PRODUCT_COINS = new int[]
	{
		0,
		600,
		2880,
		4880
	};

	public int productID;

	public int remindproduct;

	public bool isPayMM;

	public int score;

	public int currentResurrectionTimes;

	public UIToastByBuy uiToastByBuy;

	public UIToastByUI uiToastByUI;

	public PopUpBuyCoins popUpBuyCoins;

	public GameObject blackBG;
}
