using UnityEngine;

/// <summary>
/// Used as a test example for InvEquipment. Creates the equipment, equips it with a bunch of random items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// IDs of items in the database that you want to add in the beginning.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// If there is no equipment script, create it
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();
			// Quality comes from Range(0, 12), so values 0 to 11.
			int questIDs = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				// Unknown IDs are logged and skipped, and the rest are still equipped.
				InvBaseItem item = InvDatabase.FindByID(id);

				if (item != null)
				{
					InvGameItem item2 = new InvGameItem(id, item);
					item2.quality = (InvGameItem.Quality)Random.Range(0, questIDs);
					item2.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					equipment.Equip(item2);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Only this component is removed after its one run. The equipment it added stays.
		Destroy(this);
	}
}
