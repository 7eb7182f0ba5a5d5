/*
 * Holds beacons keyed by lower-cased name, so lookup, removal and name-clash checks ignore case
 * and iteration follows sorted key order. Sets are cloned and compared beacon by beacon. Beacons
 * are written either as XML beacon elements or as numbered elements holding JSON, and only the XML
 * form is read back. BeaconIsValid checks a beacon against the set before it is added.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;

namespace BrightAuthor
{
	public class BeaconSet
	{
		private SortedDictionary<string, Beacon> _beacons = new SortedDictionary<string, Beacon>();
		public SortedDictionary<string, Beacon> Beacons { get { return _beacons; } }

		// if beaconName does not exist in the set, return null
		public Beacon GetBeacon(string beaconName)
		{
			_beacons.TryGetValue(beaconName.ToLower(), out Beacon beacon);
			return beacon;
		}

		public void SetBeacon(Beacon beacon)
		{
			// Replaces any beacon whose name matches in any case. The key is taken now, so
			// renaming the beacon later does not move its entry.
			_beacons[beacon.Name.ToLower()] = beacon;
		}

		// it is ok to remove a beacon that does not exist
		public void RemoveBeacon(string beaconName)
		{
			_beacons.Remove(beaconName.ToLower());
		}

		public BeaconSet Clone()
		{
			BeaconSet newSet = new BeaconSet();

			if (_beacons != null)
			{
				foreach (var kvp in _beacons)
				{
					// Keys are copied and values deep-cloned, so edits to the new set's beacons do
					// not reach this set.
					newSet._beacons.Add(kvp.Key, kvp.Value.Clone());
				}
			}

			return newSet;
		}

		public bool IsEqual(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			BeaconSet set = (BeaconSet)obj;
			if (set._beacons.Count != _beacons.Count)
				return false;

			foreach (var kvp in _beacons)
			{
				Beacon thisBeacon = kvp.Value;
				if (!set._beacons.TryGetValue(kvp.Key, out Beacon thatBeacon))
					return false;

				if (!thisBeacon.IsEqual(thatBeacon))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Starts at the count plus one and counts up until the lower-cased name is free; with
		/// three beacons it tries the base plus 4, then 5, and so on. Persistent names add P before
		/// the number.
		/// </summary>
		public string GetUniqueBeaconName(bool persistent)
		{
			string baseName = BrightAuthorUtils.GetLocalizedString("BeaconDefaultNameBase");
			if (persistent) baseName += "P";
			int nameIndex = _beacons.Count + 1;
			string newName = baseName + nameIndex.ToString();
			while (_beacons.ContainsKey(newName.ToLower()))
			{
				++nameIndex;
				newName = baseName + nameIndex.ToString();
			}
			return newName;
		}

		public void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("beacons");

			foreach (var kvp in _beacons)
			{
				kvp.Value.WriteToXml(writer, publish);
			}

			writer.WriteFullEndElement();
		}

		/// <summary>
		/// Writes elements named beacon1, beacon2 and so on, in key order, each holding one beacon
		/// as JSON text. Json.NET follows the DataContract opt-in, so only DataMember properties
		/// are included.
		/// </summary>
		public void WritePersistentBeaconXml(XmlTextWriter writer)
		{
			int i = 1;

			foreach (var kvp in _beacons)
			{
				// Beacon object is serialized
				var xml = JsonConvert.SerializeObject(kvp.Value);
				writer.WriteElementString("beacon" + i++, xml);
			}

		}


		public static BeaconSet ReadXml(XmlReader reader)
		{
			BeaconSet result = new BeaconSet();

			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "beacon":
						Beacon beacon = Beacon.ReadXml(reader);
						// Add throws on a duplicate lower-cased name, so two beacons whose names
						// differ only in case abort the read.
						result._beacons.Add(beacon.Name.ToLower(), beacon);
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// Name clashes are checked only for new beacons, since an edited beacon already owns its
		/// key. Otherwise the result is the beacon's own IsValid message, which is empty when the
		/// beacon is valid.
		/// </summary>
		public string BeaconIsValid(Beacon beacon, bool isNew)
		{
			// if creating new beacon, verify it does not have same name as an existing beacon:
			if (isNew && !String.IsNullOrWhiteSpace(beacon.Name) && _beacons.ContainsKey(beacon.Name.ToLower()))
			{
				return BrightAuthorUtils.GetLocalizedString("BeaconSameName");
			}

			return beacon.IsValid();
		}
	}
}
