using UnityEngine;

/// <summary>
/// Handles storage of an inventory item reference on the GameObject to which it's attached,
/// and makes it appear as directed by the volume of the item.
/// Auto-wraps the widget stored on the same game object into a drag-drop item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Observe the appropriate storage slot.
	/// </summary>

	protected override InvGameItem observedItem
	{
		// Without storage the slot shows no item.
		get { return storage != null ? storage.GetItem(slot) : null; }
	}

	/// <summary>
	/// Replace the currently observed item with the new one.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the incoming item comes straight back unstored.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
