using System;

/// <summary>
/// The player's save: stars and records per world and level, idols, currencies, purchases and equipped items.
/// </summary>
[Serializable]
public class GameData
{
	public ushort[,] stars = new ushort[4, 15];
	public uint[,] playerRecords = new uint[4, 15];
	public bool[,,] idols = new bool[4, 15, GameManager.MaxIdolsPerLevel];
	public bool[] specialLevelsCompleted = new bool[10];
	public bool[] worldsObtained = new bool[4];
	public bool premiumState;
	public uint diamondCurrency;
	public uint goldCurrency;
	public int diamondQueue;
	public uint bodySkinEquipped;
	public uint weaponSkinEquipped;
	public uint skateSkinEquipped;
	public uint lifeUpgradeEquipped;
	public uint ammoUpgradeEquipped;
}
