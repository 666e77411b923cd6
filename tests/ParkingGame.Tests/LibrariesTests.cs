/*
 * Round-trips one sample ShopData through the Serializer's binary path and its XML path, and
 * checks that the currency, the item count and the purchase history come back. It then checks that
 * reading into another type, or reading unreadable bytes, gives the default value instead of
 * throwing.
 */
using System.Collections.Generic;
using IAP;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The game's data saved through its Serializer (over the SharpSerializer stand-in) and read back.</summary>
	public class LibrariesTests
	{
		/// <summary>
		/// Builds a new instance on every call, so the two round trips in the first test never
		/// share an object.
		/// </summary>
		static ShopData Sample()
		{
			ShopData data = new ShopData { CurrencyCount = 120 };
			data.AddItems(GameItemID.hint, 3);
			data.ItemsPurchaseHistory["iap_skip_level"] = new ShopData.ItemPurchaseHistory { PurchaseCount = 2 };
			return data;
		}

		[Fact]
		public void ShopDataSurvivesBinaryAndXmlSerialization()
		{
			ShopData binary = Serializer.Deserialize<ShopData>(Serializer.Serialize(Sample()));
			ShopData xml = Serializer.DeserializeXML<ShopData>(Serializer.SerializeXML(Sample()));
			foreach (ShopData back in new[] { binary, xml })
			{
				Assert.Equal(120, back.CurrencyCount);
				Assert.Equal(3, back.GetItemCount(GameItemID.hint));
				Assert.Equal(2, back.ItemsPurchaseHistory["iap_skip_level"].PurchaseCount);
			}
		}

		[Fact]
		public void DataOfAnotherTypeOrBrokenBytesGiveTheDefault()
		{
			Assert.Null(Serializer.Deserialize<List<int>>(Serializer.Serialize(Sample())));
			Assert.Null(Serializer.DeserializeXML<ShopData>(new byte[] { 1, 2, 3 }));
		}
	}
}
