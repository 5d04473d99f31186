/*
 * Shows one of four tutorial hints and, once its animation has finished, dismisses it on the next
 * touch. TutorialData.levelTutorial picks the hint. On enable, the chosen picture becomes the only
 * visible sprite and iTween slides it for one second. iTween then calls MoveEnd on this object,
 * which reveals the matching caption and sets isMoveOver. DragStart reads that flag: touches
 * before the slide ends are swallowed, and later ones hide the whole object.
 */
using UnityEngine;
using BrisanoInput;

public class TutorialManager : BrisanoInput.InputReceiver
{
	private void OnEnable()
	{
		Resources.UnloadUnusedAssets();
		this.isMoveOver = false;
		// Values other than 0 to 3 change no sprite and start no tween. MoveEnd then never runs,
		// and a touch can never dismiss the object.
		if (TutorialData.levelTutorial == 0)
		{
			this.texture1.gameObject.SetActive(true);
			this.text1.gameObject.SetActive(false);
			this.texture2.gameObject.SetActive(false);
			this.text2.gameObject.SetActive(false);
			this.texture3.gameObject.SetActive(false);
			this.text3.gameObject.SetActive(false);
			this.texture4.gameObject.SetActive(false);
			this.text4.gameObject.SetActive(false);
			// The offset scales with autoscale.currentScale: at a scale of 1.5 the picture travels
			// 6 × 1.5 = 9 units right. This case sets z to 1, while the other cases set it to 0.
			iTween.MoveTo(this.texture1.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(this.texture1.transform.position.x + 6f * this.autoscale.currentScale, this.texture1.transform.position.y, 1f),
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear,
				"oncomplete",
				"MoveEnd",
				"oncompletetarget",
				base.gameObject
			}));
		}
		else if (TutorialData.levelTutorial == 1)
		{
			this.texture1.gameObject.SetActive(false);
			this.text1.gameObject.SetActive(false);
			this.texture2.gameObject.SetActive(true);
			this.text2.gameObject.SetActive(false);
			this.texture3.gameObject.SetActive(false);
			this.text3.gameObject.SetActive(false);
			this.texture4.gameObject.SetActive(false);
			this.text4.gameObject.SetActive(false);
			iTween.MoveTo(this.texture2.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(this.texture2.transform.position.x, this.texture2.transform.position.y - 7f * this.autoscale.currentScale, 0f),
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear,
				"oncomplete",
				"MoveEnd",
				"oncompletetarget",
				base.gameObject
			}));
		}
		else if (TutorialData.levelTutorial == 2)
		{
			this.texture1.gameObject.SetActive(false);
			this.text1.gameObject.SetActive(false);
			this.texture2.gameObject.SetActive(false);
			this.text2.gameObject.SetActive(false);
			this.texture3.gameObject.SetActive(true);
			this.text3.gameObject.SetActive(false);
			this.texture4.gameObject.SetActive(false);
			this.text4.gameObject.SetActive(false);
			iTween.MoveTo(this.texture3.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(this.texture3.transform.position.x - 8f * this.autoscale.currentScale, this.texture3.transform.position.y, 0f),
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear,
				"oncomplete",
				"MoveEnd",
				"oncompletetarget",
				base.gameObject
			}));
		}
		else if (TutorialData.levelTutorial == 3)
		{
			this.texture1.gameObject.SetActive(false);
			this.text1.gameObject.SetActive(false);
			this.texture2.gameObject.SetActive(false);
			this.text2.gameObject.SetActive(false);
			this.texture3.gameObject.SetActive(false);
			this.text3.gameObject.SetActive(false);
			this.texture4.gameObject.SetActive(true);
			this.text4.gameObject.SetActive(false);
			iTween.MoveTo(this.texture4.gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(this.texture4.transform.position.x + 8f * this.autoscale.currentScale, this.texture4.transform.position.y, 0f),
				"time",
				1f,
				"easeType",
				iTween.EaseType.linear,
				"oncomplete",
				"MoveEnd",
				"oncompletetarget",
				base.gameObject
			}));
		}
		// Registration comes after every branch, including an unmatched level, and OnDisable
		// undoes it.
		base.RegisterWithInputManager(int.MinValue);
	}

	private void OnDisable()
	{
		base.DeregisterWithInputManager();
	}

	/// <summary>
	/// Returns true for every touch. Only after MoveEnd has run does a touch deactivate this
	/// object, which also makes Unity call OnDisable and so deregister it.
	/// </summary>
	public override bool DragStart(Vector2 position)
	{
		if (this.isMoveOver)
		{
			base.transform.gameObject.SetActive(false);
		}
		return true;
	}

	/// <summary>
	/// iTween finds this method through the "oncomplete" name string, so renaming it breaks the
	/// callback. It shows the caption for the current level.
	/// </summary>
	private void MoveEnd()
	{
		this.isMoveOver = true;
		if (TutorialData.levelTutorial == 0)
		{
			this.text1.gameObject.SetActive(true);
		}
		else if (TutorialData.levelTutorial == 1)
		{
			this.text2.gameObject.SetActive(true);
		}
		else if (TutorialData.levelTutorial == 2)
		{
			this.text3.gameObject.SetActive(true);
		}
		else if (TutorialData.levelTutorial == 3)
		{
			this.text4.gameObject.SetActive(true);
		}
	}

	public tk2dSprite texture1;

	public tk2dSprite text1;

	public tk2dSprite texture2;

	public tk2dSprite text2;

	public tk2dSprite texture3;

	public tk2dSprite text3;

	public tk2dSprite texture4;

	public tk2dSprite text4;

	/// <summary>
	/// Reset to false on every enable, so a reused object must replay its slide before it can be
	/// dismissed.
	/// </summary>
	private bool isMoveOver;

	public AutoScale autoscale;
}
