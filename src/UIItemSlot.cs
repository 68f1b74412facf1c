using UnityEngine;

/// <summary>
/// Base script used for drag & drop item slots.
/// </summary>

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>
	/// Derived slots assign the icon sprite themselves, so this may be null if unused.
	/// </summary>
	public UISprite icon;
	public UILabel numberLabel;
	
	/// <summary>
	/// Either member may return null when nothing is bound.
	/// </summary>
	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);
}
