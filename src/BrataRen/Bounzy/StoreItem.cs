/*
 * Plain data holder for one store entry read from a JSON file, with its price, currency, reward
 * amounts, pack slot and purchase kind; ToString prints a short debug summary.
 */
using System;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Store item.
	/// Class to hold store item attributes
	/// parsed from the JSON file
	/// </summary>
	public class StoreItem
	{
		public string id;
		public string amount;
		public string contents;
		public string iconPath;
		public int price;
		public Currency priceCurrency;
		public string priceText;
		public int diamonds;
		public int gold;
		public int packID;	//this refers to which coin pack this slot is representing, based on the placement in the coin pack
		public PackType type;
		public bool isIAP;

		public StoreItem() {}

		public override string ToString()
		{
			// Only id, amount, type and priceText are printed, and amount appears under the Name
			// label.
			return "ID: " + this.id + "\n" +
				"Name: " + this.amount + "\n" +
				"Type: " + this.type + "\n" +
				"Price Text: " + this.priceText;
		}
	}
}
