/*
 * Abstract base for items placed on a template. It holds position, size and layer, and defines the
 * copy, compare, XML and media hooks that subclasses override. A subclass creates an instance in
 * Copy() and passes it to Copy(object), which fills in the shared fields and returns it. IsEqual
 * and WriteToXml are chained the same way, subclass fields first. The static ReadXml is the last
 * stop for element names.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public abstract class TemplateItem
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public int Layer { get; set; }

		public abstract object Copy();

		/// <summary>
		/// The argument must be a TemplateItem or the cast throws InvalidCastException. The same
		/// object is returned once the five fields are set.
		/// </summary>
		public virtual object Copy(object obj)
		{
            TemplateItem templateItem = (TemplateItem)obj;

			templateItem.X = X;
			templateItem.Y = Y;
			templateItem.Width = Width;
			templateItem.Height = Height;
			templateItem.Layer = Layer;
			return templateItem;
		}

		public virtual bool IsEqual(object obj)
		{
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

			TemplateItem templateItem = (TemplateItem)obj;
			// Coordinates are compared as exact doubles, so 10.0 and 10.0000001 differ.
			if (templateItem.X != X ||
				templateItem.Y != Y ||
				templateItem.Width != Width ||
				templateItem.Height != Height ||
				templateItem.Layer != Layer)
			{
				return false;
			}

			return true;
		}

		public virtual PlaybackTemplateItem GetPlaybackTemplateItem(PlaybackZone playbackZone)
		{
			return null;
		}

		public virtual void WriteToXml(XmlTextWriter writer, bool publish)
		{
			// The cast to int truncates toward zero. An X of 10.7 is written as 10, and ReadXml
			// restores 10.0, so fractions are lost on a save and reload.
			writer.WriteElementString("x", ((int)X).ToString());
			writer.WriteElementString("y", ((int)Y).ToString());
			writer.WriteElementString("width", ((int)Width).ToString());
			writer.WriteElementString("height", ((int)Height).ToString());
			writer.WriteElementString("layer", Layer.ToString());
		}

		public static void ReadXml(XmlReader reader, TemplateItem templateItem, string localName)
		{
			// Names not listed here are ignored. Text that is not a whole number makes
			// Convert.ToInt32 throw.
			switch (localName)
			{
				case "x":
					templateItem.X = Convert.ToInt32(reader.ReadString());
					break;

				case "y":
					templateItem.Y = Convert.ToInt32(reader.ReadString());
					break;

				case "width":
					templateItem.Width = Convert.ToInt32(reader.ReadString());
					break;

				case "height":
					templateItem.Height = Convert.ToInt32(reader.ReadString());
					break;

				case "layer":
					templateItem.Layer = Convert.ToInt32(reader.ReadString());
					break;
			}
		}

		public virtual void Publish(List<PublishFile> publishFiles)
        {
        }

		public virtual void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
		{
		}

        public virtual void ReplaceMediaFiles(Dictionary<string, string> replacementFiles)
        {
        }

		public virtual void FindBrokenMediaLinks(List<Object> brokenLinks)
		{
		}

        /// <summary>
        /// By default every feed usage is allowed; subclasses such as SimpleRSSTextTemplateItem
        /// narrow this.
        /// </summary>
        public virtual bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            return true;
        }
    }
}
