using UnityEngine;

/// <summary>
/// The screen's scale against the layout's design size, set by the scene.
/// </summary>
public class AutoScale : MonoBehaviour
{
	public float currentScale = 1f;
}
