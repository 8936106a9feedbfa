using UnityEngine;

/// <summary>
/// Simple example script showing how equipping items can look like.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of item IDs that will be equipped when the script starts up.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// We need an inventory in order for this to work
			InvEquipment inv = GetComponent<InvEquipment>();
			// Adds an inventory component if there isn't one, so the equip calls below always have
			// a target.
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			// The upper bound of the int Random.Range is exclusive, so quality is drawn from 0 to
			// 11.
			int qMax = 12;

			// Equip all items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					// Create an inventory item, adjust it's quality and item level
					InvGameItem item = new InvGameItem(itemID, bi);
					item.quality = (InvGameItem.Quality)Random.Range(0, qMax);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Equip the item
					inv.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + itemID);
				}
			}
		}
		
		// We don't need this script anymore. All subsequent changes should occur through the inventory script.
		Destroy(this);
	}
}
