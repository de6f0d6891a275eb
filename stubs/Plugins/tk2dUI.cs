// Stand-in for 2D Toolkit's UI: tk2dUIItem (a button), tk2dUIMask, tk2dUIScrollableArea and
// tk2dUITextInput. There is no touch input here: the host and the tests click a button with
// tk2dUIItem.SimulateClick.
using System;
using UnityEngine;

/// <summary>A button. As the inspector wires it, a click sends SendMessageOnClickMethodName to
/// sendMessageTarget, with the item itself as the argument for a handler that takes one.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	/// <summary>For the host and the tests: clicks the item, as a touch on it would. Only an item that
	/// is enabled, on an active object, whose collider (if it has one) is enabled, takes the click.
	/// Returns whether it took the click.</summary>
	public bool SimulateClick()
	{
		if (!enabled || !gameObject.activeInHierarchy) return false;
		var c = collider;
		if (c != null && !c.enabled) return false;
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

/// <summary>A mask that hides what is behind it inside its size (in world units).</summary>
public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1, 1);
}

/// <summary>A scrollable list area; the game only turns it on and off.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
}

/// <summary>A text field; the host or a test sets Text as typing would.</summary>
public class tk2dUITextInput : MonoBehaviour
{
	[SerializeField] string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
