/*
 * Deletes every saved PlayerPrefs key once, when the component starts.
 */
using UnityEngine;

public class ClearPlayerPrefs : MonoBehaviour
{
	private void Start()
	{
		PlayerPrefs.DeleteAll();
	}

	private void Update()
	{
	}
}
