// Stand-in for the sprite-based GUI plug-in (EZ GUI style): panels, buttons, sprites, sprite text
// and scroll lists. Sprite controls carry a Renderer, as in the plug-in. A tap on a button is the
// host calling the button's method by name; holding one down is SetControlState(ACTIVE).
using System.Collections.Generic;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	internal override void Attached()
	{
		if (!GetComponent<Renderer>())
			gameObject.AddComponent<Renderer>();
	}
}

public class SpriteText : SpriteRoot
{
	public string Text { get; set; } = "";
}

public class PackedSprite : SpriteRoot
{
	public string CurrentAnim { get; private set; }
	public void PlayAnim(int index) { CurrentAnim = index.ToString(); }
	public void PlayAnim(string name) { CurrentAnim = name; }
}

public class UIButton : SpriteRoot
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
	public CONTROL_STATE controlState { get; private set; }
	public void SetControlState(CONTROL_STATE state) { controlState = state; }
}

public class UIActionBtn : UIButton
{
	public float width, height;
}

public class UIBtnChangePanel : UIButton {}

public class UIPanelManager : MonoBehaviour
{
	public enum MENU_DIRECTION { Forwards, Backwards, Auto }
	public string CurrentPanel { get; private set; }

	public void BringIn(string panelName) { BringIn(panelName, MENU_DIRECTION.Auto); }
	public void BringIn(string panelName, MENU_DIRECTION direction)
	{
		CurrentPanel = panelName;
		Debug.Log("[GUI] panel in: " + panelName);
	}
	public void Dismiss() { Dismiss(MENU_DIRECTION.Auto); }
	public void Dismiss(MENU_DIRECTION direction) { DismissImmediate(); }
	public void DismissImmediate()
	{
		if (CurrentPanel != null)
			Debug.Log("[GUI] panel out: " + CurrentPanel);
		CurrentPanel = null;
	}
}

public class UIListItemContainer : MonoBehaviour
{
	public SpriteText GetTextElement(string elementName)
	{
		foreach (SpriteText text in GetComponentsInChildren<SpriteText>())
			if (text.name == elementName)
				return text;
		return null;
	}
}

public class UIScrollList : MonoBehaviour
{
	public readonly List<UIListItemContainer> items = new List<UIListItemContainer>();

	public void ClearList(bool destroy)
	{
		if (destroy)
			foreach (UIListItemContainer item in items)
				Destroy(item.gameObject);
		items.Clear();
	}

	public void AddItem(UIListItemContainer item)
	{
		item.transform.parent = transform;
		items.Add(item);
	}
}
