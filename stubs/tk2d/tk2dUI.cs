// Stands in for 2D Toolkit (tk2d) UI: tk2dUIItem (button events), toggle buttons and groups, up/down button, scrollable area,
// scrollbar, text input, mask, layouts and the UI manager type. There is no touch or mouse here: the game presses items with
// tk2dUIItem.Release() (its UIControllerManager does so from keys and pads).
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnReleaseUIItem;
#pragma warning disable 67 // no pointer hovers over an item here
	public event Action<tk2dUIItem> OnHoverOverUIItem;
#pragma warning restore 67

	// A press released over the item: OnRelease, OnReleaseUIItem, then OnClick (tk2d's order).
	public void Release()
	{
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
		if (OnClick != null) OnClick();
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

// Clicking its uiItem flips IsOn (a button in a group only turns on); IsOn shows onStateGO or offStateGO.
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	public GameObject offStateGO;
	public GameObject onStateGO;
	[SerializeField] bool isOn = true;

	internal bool isInToggleGroup;
	internal Action<tk2dUIToggleButton> onToggle;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn == value) return;
			isOn = value;
			SetState();
			if (onToggle != null) onToggle(this);
		}
	}

	void OnEnable()
	{
		if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
		if (uiItem != null) uiItem.OnClick += ButtonClick;
	}

	void OnDisable()
	{
		if (uiItem != null) uiItem.OnClick -= ButtonClick;
	}

	void Start()
	{
		SetState();
	}

	void ButtonClick()
	{
		if (!isInToggleGroup || !isOn) IsOn = !isOn;
	}

	void SetState()
	{
		if (offStateGO != null) offStateGO.SetActive(!isOn);
		if (onStateGO != null) onStateGO.SetActive(isOn);
	}
}

// Keeps exactly one of its toggle buttons on (toggleBtns; when left empty, the toggle buttons below it).
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	public tk2dUIToggleButton[] toggleBtns;
	[SerializeField] int selectedIndex;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex == value) return;
			selectedIndex = value;
			SetToggleButtonStates();
		}
	}

	void Awake()
	{
		if (toggleBtns == null || toggleBtns.Length == 0) toggleBtns = GetComponentsInChildren<tk2dUIToggleButton>(true);
		foreach (tk2dUIToggleButton btn in toggleBtns)
		{
			if (btn == null) continue;
			btn.isInToggleGroup = true;
			btn.IsOn = false;
			btn.onToggle += ButtonToggle;
		}
		SetToggleButtonStates();
	}

	void ButtonToggle(tk2dUIToggleButton btn)
	{
		if (!btn.IsOn) return;
		for (int i = 0; i < toggleBtns.Length; i++)
			if (toggleBtns[i] == btn) SelectedIndex = i;
	}

	void SetToggleButtonStates()
	{
		if (toggleBtns == null) return;
		if (selectedIndex >= 0 && selectedIndex < toggleBtns.Length && toggleBtns[selectedIndex] != null)
			toggleBtns[selectedIndex].IsOn = true;
		for (int i = 0; i < toggleBtns.Length; i++)
			if (i != selectedIndex && toggleBtns[i] != null) toggleBtns[i].IsOn = false;
	}
}

public class tk2dUIUpDownButton : tk2dUIBaseItemControl
{
	public GameObject upStateGO;
}

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	// Height one child of contentContainer takes in MeasureContentLength.
	const float ItemLength = 100f;

	public GameObject contentContainer;
	public tk2dUIScrollbar scrollBar;
	[SerializeField] float contentLength;

	public float ContentLength
	{
		get { return contentLength; }
		set { contentLength = value; }
	}

	// The content's length: its active children, ItemLength each.
	public float MeasureContentLength()
	{
		if (contentContainer == null) return 0f;
		Transform t = contentContainer.transform;
		int count = 0;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) count++;
		return count * ItemLength;
	}
}

// While focused, typed letters and digits (KeyCode A-Z, Alpha0-9; Shift for capitals) go into Text, Backspace deletes.
public class tk2dUITextInput : MonoBehaviour
{
	public tk2dUIItem selectionBtn;
	public tk2dTextMesh inputLabel;
	public tk2dTextMesh emptyDisplayLabel;
	public Transform cursor;

	[SerializeField] string text = "";
	bool isSelected;

	public string Text
	{
		get { return text; }
		set
		{
			text = value ?? "";
			if (inputLabel != null) inputLabel.text = text;
		}
	}

	public void SetFocus(bool focus)
	{
		isSelected = focus;
		SetState();
	}

	void Update()
	{
		if (!isSelected) return;
		string typed = text;
		bool shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
		for (KeyCode k = KeyCode.A; k <= KeyCode.Z; k++)
			if (Input.GetKeyDown(k)) typed += (char)((shift ? 'A' : 'a') + (k - KeyCode.A));
		for (KeyCode k = KeyCode.Alpha0; k <= KeyCode.Alpha9; k++)
			if (Input.GetKeyDown(k)) typed += (char)('0' + (k - KeyCode.Alpha0));
		if (Input.GetKeyDown(KeyCode.Backspace) && typed.Length > 0) typed = typed.Substring(0, typed.Length - 1);
		if (typed != text) Text = typed;
	}

	// The empty-text label shows only while unfocused and empty; the cursor only while focused.
	void SetState()
	{
		if (emptyDisplayLabel != null) emptyDisplayLabel.gameObject.SetActive(text.Length == 0 && !isSelected);
		if (cursor != null) cursor.gameObject.SetActive(isSelected);
	}
}

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1f, 1f);
	public float depth = 1f;
}

public class tk2dUILayout : MonoBehaviour
{
}

public class tk2dUILayoutContainerSizer : tk2dUILayout
{
	// Lays out the children; nothing is drawn here, so there is nothing to arrange.
	public void Refresh()
	{
	}
}

public class tk2dUIManager : MonoBehaviour
{
}
