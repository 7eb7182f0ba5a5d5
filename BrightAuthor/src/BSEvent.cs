using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// An event that moves an interactive playlist out of a state: a user event of some kind, or a
	/// user-defined event that groups several of them under one name.
	/// </summary>
	public abstract partial class BSEvent
	{
		/// <summary>
		/// Text shown for the event when it has no localized resource.
		/// </summary>
		public abstract string Value { get; }

		/// <summary>
		/// Key of the localized text for the event; empty when Value is shown instead.
		/// </summary>
		public virtual string ValueI18NResource
		{
			get { return string.Empty; }
		}

		public virtual string ImageResourceName
		{
			get { return "icon_mediaSmall_eventHandler"; }
		}

		public virtual string ImageResourceNameLarge
		{
			get { return "icon_mediaLarge_eventHandler"; }
		}

		public abstract object Clone();

		public abstract bool IsEqual(object obj);

		public abstract void WriteToXml(XmlTextWriter writer, bool publish);

		/// <summary>
		/// Reads the element the reader stands on; the reader is left on its end.
		/// </summary>
		internal static XElement LoadElement(XmlReader reader)
		{
			using (XmlReader subtree = reader.ReadSubtree())
			{
				subtree.MoveToContent();
				return XElement.Load(subtree);
			}
		}

		/// <summary>
		/// A reader on the element, written out indented, for the readers that step over the white
		/// space between elements; it stands on the element.
		/// </summary>
		internal static XmlReader ReaderOn(XElement element)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(element.ToString()));
			reader.MoveToContent();
			return reader;
		}

		internal static string GetString(XElement element, string name)
		{
			XElement child = element == null ? null : element.Element(name);
			return child == null ? string.Empty : child.Value;
		}

		internal static bool GetBool(XElement element, string name)
		{
			string value = GetString(element, name);
			return value == "True" || value == "true" || value == "yes";
		}
	}
}
