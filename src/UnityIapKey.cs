/*
 * Holds the store product ids as static lists grouped by kind. Each entry is an IapInfor that
 * pairs an id with an optional price string for display.
 */
using System.Collections.Generic;

public class UnityIapKey
{
	/// <summary>
	/// No prices are given here, so each Price is an empty string.
	/// </summary>
	public static readonly List<IapInfor> Sale = new List<IapInfor>()
	                                             {
		                                             new IapInfor("overdrive.sale1"),
		                                             new IapInfor("overdrive.sale2"),
		                                             new IapInfor("overdrive.sale3"),
		                                             new IapInfor("overdrive.sale4"),
		                                             new IapInfor("overdrive.sale5")
	                                             };

	/// <summary>
	/// Prices are plain text and are never parsed in this class.
	/// </summary>
	public static readonly List<IapInfor> Soul = new List<IapInfor>
	                                             {
		                                             new IapInfor("com.overdrive.pack1", "0.99"),
		                                             new IapInfor("com.overdrive.pack2", "1.99"),
		                                             new IapInfor("com.overdrive.pack3", "4.99"),
		                                             new IapInfor("com.overdrive.pack4", "9.99"),
		                                             new IapInfor("com.overdrive.pack5", "19.99")
	                                             };

	/// <summary>
	/// Positions 0 and 1 carry empty keys, so code that takes a key by index must check for an
	/// empty string before using it as a product id.
	/// </summary>
	public static readonly List<IapInfor> Weapons = new List<IapInfor>
	                                                {
		                                                new IapInfor(""),
		                                                new IapInfor(""),
		                                                new IapInfor("overdrive.sword3"),
		                                                new IapInfor("overdrive.sword4"),
		                                                new IapInfor("overdrive.sword5")
	                                                };

	/// <summary>
	/// Only position 0 is empty here; armour keys begin at position 1.
	/// </summary>
	public static readonly List<IapInfor> Armors = new List<IapInfor>
	                                               {
		                                               new IapInfor(""),
		                                               new IapInfor("overdrive.armor2"),
		                                               new IapInfor("overdrive.armor3")
	                                               };

	/// <summary>
	/// A const is copied into each caller at compile time, so changing it means rebuilding the
	/// callers.
	/// </summary>
	public const string RemoveAdsKey = "overdrive.removeads";
}

public class IapInfor
{
	public string Key;
	public string Price;

	/// <summary>
	/// price defaults to an empty string, so entries without a price still have a non-null Price.
	/// </summary>
	public IapInfor(string key, string price = "")
	{
		Key = key;
		Price = price;
	}
}
