/*
 * Models one Bluetooth beacon of three kinds (iBeacon, Eddystone URL, Eddystone UID), with helpers
 * to clone, compare, describe, validate and read or write it as XML. The meaning of BeaconId,
 * Data1 and Data2 depends on Type: for iBeacon they hold UUID, major and minor; for Eddystone UID
 * they hold namespace and instance; for Eddystone URL only BeaconId is used, holding the URL.
 * IsValid checks those fields against per-type rules and returns an empty string on success or a
 * localized message for the first failure. WriteToXml and ReadXml use the same lower-case element
 * names, so a written beacon reads back.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.Xml;

namespace BrightAuthor
{
	[DataContractAttribute()]
	public class Beacon : INotifyPropertyChanged
	{
		public enum BeaconType
		{
			IBeacon = 0,
			EddystoneUrl,
			EddystoneUid
		}

		/// <summary>
		/// Matches a whole string of one or more hex digits with an optional 0x or 0X prefix;
		/// IsValid applies it to the Eddystone UID namespace and instance.
		/// </summary>
		private const string REGEX_HEXSTRING = @"\A\b(0[xX])?[0-9a-fA-F]+\b\Z";
		[DataMember()]
		public string Name { get; set; }
		[DataMember()]
		public BeaconType Type { get; set; }
		[DataMember()]
		public string BeaconId { get; set; }
		[DataMember()]
		public string Data1 { get; set; }
		[DataMember()]
		public string Data2 { get; set; }
		[DataMember()]
		public int TxLevel { get; set; }
		/// <summary>
		/// AutoStart has no DataMember, so DataContract-based serializers and the JSON written by
		/// BeaconSet leave it out; the XML methods do carry it.
		/// </summary>
		public bool AutoStart { get; set; }
		public int TxLevelDefault
		{
			// Default transmit level is -60 for iBeacon and -20 for both Eddystone kinds. It is
			// read only in the constructor; changing Type later does not update TxLevel.
			get { return Type == BeaconType.IBeacon ? -60 : -20; }
		}

		// handling persistent beacons
		public string OriginalName
		{
			get { return _originalName; }
			set { _originalName = value; }
		}
		private string _originalName = string.Empty;

		public Beacon()
		{
			Name = string.Empty;
			_originalName = string.Empty;
			// Type must be set before TxLevel below because TxLevelDefault depends on it; a new
			// beacon therefore starts at -60.
			Type = BeaconType.IBeacon;
			BeaconId = string.Empty;
			Data1 = string.Empty;
			Data2 = string.Empty;
			TxLevel = TxLevelDefault;
			AutoStart = false;
		}

		/// <summary>
		/// Copies field by field, including OriginalName; every copied member is a string, int,
		/// enum or bool, so the copy shares nothing mutable with the original.
		/// </summary>
		public Beacon Clone()
		{
			Beacon copy = new Beacon()
			{
				Name = Name,
				OriginalName = OriginalName,
				Type = Type,
				BeaconId = BeaconId,
				Data1 = Data1,
				Data2 = Data2,
				TxLevel = TxLevel,
				AutoStart = AutoStart
			};
			return copy;
		}

		/// <summary>
		/// Compares every persisted field plus AutoStart, but not OriginalName; an object of any
		/// other runtime type, a subclass included, is unequal.
		/// </summary>
		public bool IsEqual(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			Beacon beacon = (Beacon) obj;
			return this.Name == beacon.Name &&
						this.Type == beacon.Type &&
						this.BeaconId == beacon.BeaconId &&
						this.Data1 == beacon.Data1 &&
						this.Data2 == beacon.Data2 &&
						this.TxLevel == beacon.TxLevel &&
						this.AutoStart == beacon.AutoStart;
		}

		public string TypeName
		{
			get
			{
				switch (Type)
				{
					case BeaconType.EddystoneUrl:
						return "Eddystone URL";
					case BeaconType.EddystoneUid:
						return "Eddystone UID";
					default:
						return "iBeacon";
				}
			}
		}

		public string BeaconDataText
		{
			get
			{
				switch (Type)
				{
					case BeaconType.EddystoneUrl:
						return string.Format("URL: {0}", BeaconId);
					case BeaconType.EddystoneUid:
						return string.Format("Namespace: {0}, Instance: {1}", BeaconId, Data1);
					default:
						return string.Format("UUID: {0}, Major: {1}, Minor: {2}", BeaconId, Data1, Data2);
				}
			}
		}
		public string AutoStartText
		{
			get { return (AutoStart ? BrightAuthorUtils.GetLocalizedString("Yes") : BrightAuthorUtils.GetLocalizedString("No")); }
		}

		/// <summary>
		/// Assigns a fresh random BeaconId suited to the type and returns it. For Eddystone UID the
		/// 36-character GUID string keeps its first 8 and last 12 hex digits, giving 20 digits, the
		/// longest namespace IsValid accepts without a 0x prefix. For Eddystone URL BeaconId is
		/// left unchanged and an empty string is returned.
		/// </summary>
		public string SetNewUniqueBeaconId()
		{
			if (Type == BeaconType.IBeacon)
			{
				Guid id = Guid.NewGuid();
				BeaconId = id.ToString();
				return BeaconId;
			}
			else if (Type == BeaconType.EddystoneUid)
			{
				Guid id = Guid.NewGuid();
				string str = id.ToString();
				BeaconId = str.Substring(0, 8) + str.Substring(str.Length - 12, 12);
				return BeaconId;
			}
			else
				// not sure what a unique URL would look like.
				return string.Empty;
		}

		/// <summary>
		/// Letters that mark an unprefixed string as hex in ParseNumber.
		/// </summary>
		private char[] hexChars = { 'a', 'b', 'c', 'd', 'e', 'f', 'A', 'B', 'C', 'D', 'E', 'F' };

		/// <summary>
		/// Parses as hex when the text starts with 0x in any case or contains a hex letter, and
		/// otherwise as decimal. For example, "0x1F" gives 31 and "ff" gives 255, but "100" is
		/// decimal 100 because it has no hex letter. Returns false when parsing fails.
		/// </summary>
		private bool ParseNumber(string numberString, out int value)
		{
			if (numberString.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
			{
				// hex:
				numberString = numberString.Substring(2);
				return int.TryParse(numberString, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value);
			}
			else if (numberString.IndexOfAny(hexChars) >= 0)
			{
				// hex:
				return int.TryParse(numberString, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value);
			}
			else
			{
				// decimal:
				return int.TryParse(numberString, out value);
			}
		}

		/// <summary>
		/// Returns an empty string when every check passes, otherwise the localized message for the
		/// first failing check: name first, then the type-specific id, data and TxLevel rules.
		/// </summary>
		public string IsValid()
		{
			if (String.IsNullOrWhiteSpace(Name))
			{
				return BrightAuthorUtils.GetLocalizedString("BeaconNoName");
			}

			switch (Type)
			{
				case BeaconType.IBeacon:
					{
						// verify that BeaconId is valid GUID:
						Guid result;
						if (!Guid.TryParse(BeaconId, out result))
						{
							return BrightAuthorUtils.GetLocalizedString("IBeaconInvalidId");
						}

						// Major and Minor must be in the range 0 to 0xFFFF:
						int major;
						int minor;
						// Both values must parse and fall in 0..65535; because of
						// short-circuiting, minor is examined only after major passes.
						if (!ParseNumber(Data1, out major) || major < 0 || major > 0xFFFF ||
								!ParseNumber(Data2, out minor) || minor < 0 || minor > 0xFFFF)
						{
							return BrightAuthorUtils.GetLocalizedString("IBeaconInvalidMajorMinor");
						}

						// TxLevel on iBeacons must be in the range -128 to 0:
						if (TxLevel < -128 || TxLevel > 0)
						{
							return string.Format(BrightAuthorUtils.GetLocalizedString("BeaconInvalidIxLevel"), -128, 0);
						}

						break;
					}

				case BeaconType.EddystoneUrl:
					{
						if (!Uri.TryCreate(BeaconId, UriKind.Absolute, out Uri result) ||
								((result.Scheme != Uri.UriSchemeHttp) && (result.Scheme != Uri.UriSchemeHttps)))
						{
							return BrightAuthorUtils.GetLocalizedString("BeaconInvalidUrl");
						}

						// TxLevel on Eddystone beacons must be in the range -100 to +20:
						if (TxLevel < -100 || TxLevel > 20)
						{
							return string.Format(BrightAuthorUtils.GetLocalizedString("BeaconInvalidIxLevel"), -100, 20);
						}

						break;
					}

				// The namespace may have up to 20 hex digits, or 22 characters when the 0x prefix
				// is present; the instance may have up to 12 hex digits, or 14 with the prefix. A
				// 21- or 22-character namespace without 0x fails. The 10 and 6 passed to the
				// message match those digit counts at two hex digits per byte.
				case BeaconType.EddystoneUid:
					{
						// validate BeaconId and Data1
						if (String.IsNullOrWhiteSpace(BeaconId) || BeaconId.Length > 22 ||
								!Regex.IsMatch(BeaconId, REGEX_HEXSTRING) ||
								(BeaconId.Length > 20 && !(BeaconId[0] == '0' && char.ToLower(BeaconId[1]) == 'x')))
						{
							return string.Format(BrightAuthorUtils.GetLocalizedString("BeaconInvalidData"), "Namespace", 10);
						}

						if (String.IsNullOrWhiteSpace(Data1) || Data1.Length > 14 ||
								!Regex.IsMatch(Data1, REGEX_HEXSTRING) ||
								(Data1.Length > 12 && !(Data1[0] == '0' && char.ToLower(Data1[1]) == 'x')))
						{
							return string.Format(BrightAuthorUtils.GetLocalizedString("BeaconInvalidData"), "Instance", 6);
						}

						// TxLevel on Eddystone beacons must be in the range -100 to +20:
						if (TxLevel < -100 || TxLevel > 20)
						{
							return string.Format(BrightAuthorUtils.GetLocalizedString("BeaconInvalidIxLevel"), -100, 20);
						}

						break;
					}
			}

			return string.Empty;
		}

		/// <summary>
		/// Writes one beacon element with a child per field; TxLevel and AutoStart are written with
		/// ToString, which ReadXml parses back.
		/// </summary>
		public void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("beacon");

			writer.WriteElementString("name", Name);
			writer.WriteElementString("type", Type.ToString());
			writer.WriteElementString("beaconId", BeaconId);
			writer.WriteElementString("data1", Data1);
			writer.WriteElementString("data2", Data2);
			writer.WriteElementString("txlevel", TxLevel.ToString());
			writer.WriteElementString("autostart", AutoStart.ToString());

			writer.WriteFullEndElement();
		}

		/// <summary>
		/// Reads child elements until the first node that is neither an element nor whitespace,
		/// normally the closing beacon tag. Unknown names are ignored, and a missing or unparseable
		/// type, txlevel or autostart keeps the constructor default. Because that default TxLevel
		/// is computed while Type is still IBeacon, an Eddystone beacon read without txlevel gets
		/// -60.
		/// </summary>
		public static Beacon ReadXml(XmlReader reader)
		{
			Beacon beacon = new Beacon();
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "name":
						beacon.Name = reader.ReadString();
						break;
					case "type":
						if (Enum.TryParse(reader.ReadString(), true, out BeaconType type))
						{
							beacon.Type = type;
						}
						break;
					case "beaconId":
						beacon.BeaconId = reader.ReadString();
						break;
					case "data1":
						beacon.Data1 = reader.ReadString();
						break;
					case "data2":
						beacon.Data2 = reader.ReadString();
						break;
					case "txlevel":
						if (int.TryParse(reader.ReadString(), out int txLevel))
						{
							beacon.TxLevel = txLevel;
						}
						break;
					case "autostart":
						if (bool.TryParse(reader.ReadString(), out bool autoStart))
						{
							beacon.AutoStart = autoStart;
						}
						break;
				}
			}

			return beacon;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propName)
		{
			if (null != PropertyChanged)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
	}
}
