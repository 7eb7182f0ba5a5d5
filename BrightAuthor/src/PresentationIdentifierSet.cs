/*
 * Holds the switchable presentations keyed by name. It writes them to, and reads them from, a
 * presentationIdentifiers element with one name and path pair per entry.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// The presentations a sign's commands can switch to, by name.
	/// </summary>
	public class PresentationIdentifierSet
	{
		/// <summary>
		/// Keys are presentation names. The dictionary itself is exposed through
		/// PresentationIdentifiers, so callers add and remove entries on it directly.
		/// </summary>
		private Dictionary<string, PresentationIdentifier> _presentationIdentifiers = new Dictionary<string, PresentationIdentifier>();

		public Dictionary<string, PresentationIdentifier> PresentationIdentifiers
		{
			get { return _presentationIdentifiers; }
		}

		public void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("presentationIdentifiers");
			// Entries are written in the dictionary's enumeration order, each as its own
			// presentationIdentifier element.
			foreach (PresentationIdentifier presentationIdentifier in _presentationIdentifiers.Values)
			{
				writer.WriteStartElement("presentationIdentifier");
				writer.WriteElementString("name", presentationIdentifier.Name);
				writer.WriteElementString("path", presentationIdentifier.Path);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the "presentationIdentifiers" element the reader stands on.
		/// </summary>
		public static PresentationIdentifierSet ReadXml(XmlReader reader)
		{
			PresentationIdentifierSet presentationIdentifierSet = new PresentationIdentifierSet();
			foreach (XElement element in BSEvent.LoadElement(reader).Elements("presentationIdentifier"))
			{
				PresentationIdentifier presentationIdentifier = new PresentationIdentifier()
				{
					Name = BSEvent.GetString(element, "name"),
					Path = BSEvent.GetString(element, "path")
				};
				// Entries are stored under the name that was read, so a later element with the
				// same name replaces an earlier one.
				presentationIdentifierSet.PresentationIdentifiers[presentationIdentifier.Name] = presentationIdentifier;
			}
			return presentationIdentifierSet;
		}
	}
}
