/*
 * Adds the bag category numbers, one to five, to ItemTemplateManager.
 */
namespace Config
{
	public static partial class ItemTemplateManager
	{
		public enum ItemBagType
		{
			Weapon = 1,
			Armor = 2,
			Jewelry = 3,
			Medicine = 4,
			Other = 5,
		}
		
	}
	
}
