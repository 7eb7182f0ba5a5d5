using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// A product of the Bose product list: whether its serial ports go by USB port names.
	/// </summary>
	public class BoseProduct
	{
		public string ProductName { get; set; }

		public bool UsesUSBPortNames { get; set; }

		public bool DisplayUSBPortNames()
		{
			return UsesUSBPortNames;
		}
	}

	/// <summary>
	/// A Bose product attached to the sign's player, and the port it is on.
	/// </summary>
	public class BoseProductInPresentation
	{
		public string ProductName { get; set; }

		public string Port { get; set; }
	}

	public static partial class BoseMgr
	{
		/// <summary>
		/// The product of that name in the product list ("BoseProduct" elements with "name" and
		/// "usbPortNames"); a product not listed has no USB port names.
		/// </summary>
		public static BoseProduct GetBoseProduct(string productName)
		{
			if (BoseProductsExist)
			{
				foreach (XElement element in XDocument.Load(BoseProductsPath).Root.Elements("BoseProduct"))
				{
					if ((string)element.Element("name") == productName)
					{
						return new BoseProduct() { ProductName = productName, UsesUSBPortNames = (string)element.Element("usbPortNames") == "true" };
					}
				}
			}
			return new BoseProduct() { ProductName = productName };
		}
	}
}
