/*
 * Holds one price, which perk purchases compare against credits and deduct.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem
{
	public int price;
}
