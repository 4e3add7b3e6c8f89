using UnityEngine;

/// <summary>
/// A simple script that will equip a random item from the inventory database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database. The list index also serves as the item ID.
		var db0 = InvDatabase.list[0];

		if (db0.items.Count == 0) return;
		int questIDs = 12;
		// Int Range excludes the count, so every item can be chosen.
		int index = UnityEngine.Random.Range(0, db0.items.Count);
		var item = db0.items[index];
		var item2 = new InvGameItem(index, item);

		item2.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, questIDs);
		item2.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		equipment.Equip(item2);
	}
}
