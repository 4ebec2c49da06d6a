using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On each GUI page: shows the page with its buttons scaling in, hides it with them scaling out,
/// and passes a tapped button's name to the menu or gameplay manager.
/// </summary>
public class ButtonAnims : MonoBehaviour {

	// Each button's own scale, kept from the first time it is seen, before any zeroing.
	Dictionary<ButtonScalingAnimation, Vector3> m_OwnScales = new Dictionary<ButtonScalingAnimation, Vector3>();

	bool mb_TakeTouch;
	bool mb_Hiding;
	// The frame the page was shown on, so the touch that opened it does not press its buttons.
	int mi_ShownFrame = -1;
	GameObject mg_ClickedButton;

	void Awake()
	{
		GetButtons();
	}

	void OnEnable()
	{
		mb_TakeTouch = true;
		mi_ShownFrame = Time.frameCount;
	}

	/// <summary>
	/// Active buttons of the page, recording the scale of any not seen before.
	/// </summary>
	ButtonScalingAnimation[] GetButtons()
	{
		ButtonScalingAnimation[] buttons = GetComponentsInChildren<ButtonScalingAnimation>();
		foreach (ButtonScalingAnimation button in buttons)
		{
			if (!m_OwnScales.ContainsKey(button))
				m_OwnScales[button] = button.transform.localScale;
		}
		return buttons;
	}

	public void CallAllAnims()
	{
		mb_Hiding = false;
		gameObject.SetActive(true);
		mb_TakeTouch = true;
		mi_ShownFrame = Time.frameCount;
		foreach (ButtonScalingAnimation button in GetButtons())
		{
			button.transform.localScale = Vector3.zero;
			iTween.ScaleTo(button.gameObject, iTween.Hash("scale", m_OwnScales[button], "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	public void ReverseAll()
	{
		mb_TakeTouch = false;
		mb_Hiding = true;
		foreach (ButtonScalingAnimation button in GetButtons())
		{
			iTween.ScaleTo(button.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.linear));
		}
		// Hidden just after the scale-out ends.
		Invoke("HidePage", 0.3f);
	}

	void HidePage()
	{
		// A CallAllAnims after ReverseAll keeps the page shown.
		if (!mb_Hiding)
			return;
		mb_Hiding = false;
		foreach (KeyValuePair<ButtonScalingAnimation, Vector3> own in m_OwnScales)
		{
			if (own.Key)
				own.Key.transform.localScale = own.Value;
		}
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (!mb_TakeTouch || Time.frameCount == mi_ShownFrame)
			return;

		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Vector2 touchPos = Input.GetTouch(0).position;
			foreach (ButtonScalingAnimation button in GetButtons())
			{
				GUITexture texture = button.guiTexture;
				if (texture && texture.enabled && texture.HitTest(touchPos))
				{
					mg_ClickedButton = button.gameObject;
					button.OnButtonClick(gameObject);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sent by the tapped button's ButtonScalingAnimation when its click animation ends.
	/// </summary>
	void ButtonClickAnimationComplete()
	{
		if (!mg_ClickedButton)
			return;
		string sButtonName = mg_ClickedButton.name;

		if (MenuHandlerScript.Instance)
		{
			// Level buttons are named by their number; they answer only while the level page is selected.
			int iLevelNo;
			if (int.TryParse(sButtonName, out iLevelNo))
			{
				if (MenuHandlerScript.Instance.mPageSelected == ePAGE.LevelSelection)
					MenuHandlerScript.Instance.OnLevelSelect(iLevelNo);
			}
			else
				MenuHandlerScript.Instance.OnButtonClickCallBack(sButtonName);
		}
		else if (GamePlayManager.Instance)
		{
			GamePlayManager.Instance.OnButtonClickCallBack(sButtonName);
		}
	}
}
