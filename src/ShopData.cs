/*
 * Lookups pick an item by its itemId with List.Find, which returns null when no item matches.
 * Standard skins are found by their list's position in standardShopItems, while sets and upgrades
 * are each held in a list of their own. Each item carries one or more cost packs that pair a
 * currency with an amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's items: skins by type (body, weapon, skate), the sets that link them and the upgrades.
/// </summary>
[Serializable]
public class ShopData
{
	public List<StandardShopItems> standardShopItems = new List<StandardShopItems>();
	public List<ShopItemSet> shopItemSets = new List<ShopItemSet>();
	public List<UpgradeItem> upgradeItems = new List<UpgradeItem>();

	/// <summary>
	/// Position 0 of standardShopItems holds body skins, 1 holds weapon skins and 2 holds skate
	/// skins; a list with fewer entries throws here.
	/// </summary>
	public StandardShopItem GetBodySkin(int id)
	{
		// With duplicate ids, Find returns the first match.
		return this.standardShopItems[0].standardItemList.Find(item => item.itemId == id);
	}

	public StandardShopItem GetWeaponSkin(int id)
	{
		return this.standardShopItems[1].standardItemList.Find(item => item.itemId == id);
	}

	public StandardShopItem GetSkateSkin(int id)
	{
		return this.standardShopItems[2].standardItemList.Find(item => item.itemId == id);
	}

	public ShopItemSet GetSet(int id)
	{
		return this.shopItemSets.Find(set => set.itemId == id);
	}

	public UpgradeItem GetUpgrade(int id)
	{
		return this.upgradeItems.Find(upgrade => upgrade.itemId == id);
	}

	public enum Currency
	{
		STARS,
		DIAMONDS
	}

	[Serializable]
	public class CostPack
	{
		public Currency currency;
		public int cost;
	}

	[Serializable]
	public class StandardShopItems
	{
		public List<StandardShopItem> standardItemList = new List<StandardShopItem>();
	}

	[Serializable]
	public class StandardShopItem
	{
		public int itemId;
		public List<CostPack> costPacks = new List<CostPack>();
		public bool hasLowpolyVersion;
		public GameObject itemPresentation;
		public Material itemOverrideMaterial;
		public GameObject lowpolyItemPresentation;
		public Material lowpolyItemOverrideMaterial;
	}

	[Serializable]
	public class ShopItemSet
	{
		public int itemId;
		public List<CostPack> costPacks = new List<CostPack>();
		/// <summary>
		/// The ids of the items that this set links.
		/// </summary>
		public List<int> linkedItemIds = new List<int>();
	}

	[Serializable]
	public class UpgradeItem
	{
		public int itemId;
		/// <summary>
		/// A value read from JSON that is missing, or that names no member, is left at 0.
		/// </summary>
		public UpgradeType updgradeType;
		public int extraLife;
		public int maxAmmo;
		public List<CostPack> costPacks = new List<CostPack>();

		/// <summary>
		/// 0 is no type: an upgrade such as a world unlock that changes no stat.
		/// </summary>
		public enum UpgradeType
		{
			LIFE = 1,
			MAX_AMMO
		}
	}
}
