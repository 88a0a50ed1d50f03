using UnityEngine;

[System.Serializable]
public class Perk
{
	public int id;
	public string name; // for distinguishing the perk
	public float val; // the value of the perk, different for different perks
	/// <summary>
	/// Charges held. PerksManager.Load replaces this default once a save exists.
	/// </summary>
	public int quantity = 5;
	public ShopItem shopItem;
}
