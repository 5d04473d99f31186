using UnityEngine;

/// <summary>
/// The coin shop, opened from the revive prompt when coins are short.
/// </summary>
public class PopUpBuyCoins : MonoBehaviour
{
	/// <summary>
	/// Closes the shop; a revive prompt that is still open counts down again.
	/// </summary>
	public void ButtonClose()
	{
		base.gameObject.SetActive(false);
		if (GameController.instance.uiToastByUI.active)
		{
			GameController.instance.uiToastByUI.isStopHeat = false;
		}
	}
}
