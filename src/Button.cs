using UnityEngine;

/// <summary>
/// A dialog button that can flash to draw the eye.
/// </summary>
public class Button : MonoBehaviour
{
	public void SetFlash(bool isFlash)
	{
		this.isFlashing = isFlash;
	}

	public bool isFlashing;
}
