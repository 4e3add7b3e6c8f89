using UnityEngine;

/// <summary>
/// Handles storage of an inventory item reference on the GameObject to which it's attached,
/// and makes it appear as directed by the volume of the item.
/// Auto-wraps the widget stored on the same game object into a drag-drop item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Observe the appropriate equipment slot.
	/// </summary>

	protected override InvGameItem observedItem
	{
		// Without equipment the slot shows no item.
		get { return equipment != null ? equipment.GetItem(slot) : null; }
	}

	/// <summary>
	/// Replace the currently observed item with the new one.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the incoming item is handed back, so nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
