/*
 * Describes one item of an interactive menu and handles its media files and its XML form.
 * MediaFiles yields each non-empty file the item uses as a (name, path) pair. Publish,
 * FindDuplicateMediaFiles and FindBrokenMediaLinks all walk those pairs. The target file is
 * included only when TargetType is "mediaFile". WriteToXml gives the element that ReadXml reads
 * back, and IsEqual compares two items through that same text. ReadXml leaves the target state as
 * a name only, with TargetMediaState null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// An item of an interactive menu: its place and size, its images when selected and not, the
	/// items reached by up/down/left/right (indices, -1 for none), and what Enter does
	/// (TargetType "mediaFile", "mediaState", "previousState" or "currentState").
	/// </summary>
	public partial class InteractiveMenuItem
	{
		private List<FenmeTecCmd> _enterFenmeTecCmds = new List<FenmeTecCmd>();
		private List<FenmeTecCmd> _exitFenmeTecCmds = new List<FenmeTecCmd>();

		public InteractiveMenuItem()
		{
			// -1 marks "no neighbour" for each navigation direction. GetInt also returns -1 when a
			// value is missing or not a number.
			UpNavigationMenuItemIndex = -1;
			DownNavigationMenuItemIndex = -1;
			LeftNavigationMenuItemIndex = -1;
			RightNavigationMenuItemIndex = -1;
			// A new item's Enter action defaults to "currentState".
			TargetType = "currentState";
		}

		public int Index { get; set; }

		public int X { get; set; }

		public int Y { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public string SelectedImageFileName { get; set; }

		public string SelectedImageFilePath { get; set; }

		public string UnselectedImageFileName { get; set; }

		public string UnselectedImageFilePath { get; set; }

		public int UpNavigationMenuItemIndex { get; set; }

		public int DownNavigationMenuItemIndex { get; set; }

		public int LeftNavigationMenuItemIndex { get; set; }

		public int RightNavigationMenuItemIndex { get; set; }

		public string TargetType { get; set; }

		public string TargetMediaFileName { get; set; }

		public string TargetMediaFilePath { get; set; }

		public string TargetImageFileTimeout { get; set; }

		public MediaState TargetMediaState { get; set; }

		public string TargetMediaStateName { get; set; }

		public List<FenmeTecCmd> EnterFenmeTecCmds
		{
			get { return _enterFenmeTecCmds; }
			set { _enterFenmeTecCmds = value; }
		}

		public List<FenmeTecCmd> ExitFenmeTecCmds
		{
			get { return _exitFenmeTecCmds; }
			set { _exitFenmeTecCmds = value; }
		}

		public InteractiveMenuItem Clone()
		{
			// MemberwiseClone shares the TargetMediaState reference with the source. The two
			// command lists are replaced by new lists of cloned commands, so editing the copy's
			// commands leaves the source's commands unchanged.
			InteractiveMenuItem item = (InteractiveMenuItem)MemberwiseClone();
			item.EnterFenmeTecCmds = new List<FenmeTecCmd>();
			item.ExitFenmeTecCmds = new List<FenmeTecCmd>();
			foreach (FenmeTecCmd fenmeTecCmd in EnterFenmeTecCmds)
			{
				item.EnterFenmeTecCmds.Add(fenmeTecCmd.Clone());
			}
			foreach (FenmeTecCmd fenmeTecCmd in ExitFenmeTecCmds)
			{
				item.ExitFenmeTecCmds.Add(fenmeTecCmd.Clone());
			}
			return item;
		}

		public bool IsEqual(InteractiveMenuItem item)
		{
			// Both items are written with publish false, so file paths count toward equality.
			// TargetMediaState is compared only by the name WriteToXml writes for it.
			return item != null && FenmeTecCmd.XmlText(w => WriteToXml(w, false)) == FenmeTecCmd.XmlText(w => item.WriteToXml(w, false));
		}

		/// <summary>
		/// Pairs are (file name, full path). A path that is null or empty is skipped, whatever its
		/// name.
		/// </summary>
		private IEnumerable<KeyValuePair<string, string>> MediaFiles()
		{
			if (!string.IsNullOrEmpty(SelectedImageFilePath))
			{
				yield return new KeyValuePair<string, string>(SelectedImageFileName, SelectedImageFilePath);
			}
			if (!string.IsNullOrEmpty(UnselectedImageFilePath))
			{
				yield return new KeyValuePair<string, string>(UnselectedImageFileName, UnselectedImageFilePath);
			}
			if (TargetType == "mediaFile" && !string.IsNullOrEmpty(TargetMediaFilePath))
			{
				yield return new KeyValuePair<string, string>(TargetMediaFileName, TargetMediaFilePath);
			}
		}

		public void Publish(List<PublishFile> publishFiles)
		{
			foreach (KeyValuePair<string, string> file in MediaFiles())
			{
				// The name goes into both FileName and FileNameWithoutSuffix. The file is marked
				// local.
				publishFiles.Add(new PublishFile() { FileName = file.Key, FileNameWithoutSuffix = file.Key, FilePath = file.Value, FileIsLocal = true });
			}
		}

		public void GetImageFiles(Dictionary<string, object> imagePaths)
		{
			// with the target image, which may be kept in the image buffer
			foreach (string path in new[] { SelectedImageFilePath, UnselectedImageFilePath, TargetType == "mediaFile" ? TargetMediaFilePath : null })
			{
				// The dictionary serves as a set of paths with null values. Empty paths and paths
				// already present are skipped, so two items using one image add it once.
				if (!string.IsNullOrEmpty(path) && !imagePaths.ContainsKey(path))
				{
					imagePaths.Add(path, null);
				}
			}
		}

		public void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
		{
			foreach (KeyValuePair<string, string> file in MediaFiles())
			{
				BrightAuthorUtils.FindDuplicateMediaFiles(file.Key, file.Value, fileSpecs, duplicateFileList);
			}
		}

		/// <summary>
		/// Adds the item when one of its files is missing.
		/// </summary>
		public void FindBrokenMediaLinks(List<object> brokenLinks)
		{
			foreach (KeyValuePair<string, string> file in MediaFiles())
			{
				// Each missing file adds its own entry. An item whose selected and unselected
				// images are both missing therefore appears twice, once per path.
				if (!File.Exists(file.Value))
				{
					brokenLinks.Add(new MenuItemBrokenLink { MenuItem = this, FilePath = file.Value });
				}
			}
		}

		private class MenuItemBrokenLink : IBrokenLinkFixer
		{
			public InteractiveMenuItem MenuItem;
			public string FilePath;
			public string ItemFilePath
			{
				get { return FilePath; }
				// Setting the path replaces every item path equal to the stored FilePath with the
				// new value. The getter still returns the old FilePath afterwards, since only the
				// item's own paths change.
				set { MenuItem.ReplaceMediaFiles(new Dictionary<string, string> { { FilePath, value } }, true, string.Empty); }
			}
		}

		public void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
		{
			string path;
			// Each of the three paths is looked up as a key. A matching non-empty value replaces
			// that path and resets the name to the value's file name; an empty value leaves the
			// path as it is. For example, {"old.png" → "C:\media\new.png"} sets
			// SelectedImageFilePath to "C:\media\new.png" and SelectedImageFileName to "new.png".
			// The target path is replaced whatever TargetType is, unlike in MediaFiles.
			if (SelectedImageFilePath != null && replacementFiles.TryGetValue(SelectedImageFilePath, out path) && path != string.Empty)
			{
				SelectedImageFilePath = path;
				SelectedImageFileName = Path.GetFileName(path);
			}
			if (UnselectedImageFilePath != null && replacementFiles.TryGetValue(UnselectedImageFilePath, out path) && path != string.Empty)
			{
				UnselectedImageFilePath = path;
				UnselectedImageFileName = Path.GetFileName(path);
			}
			if (TargetMediaFilePath != null && replacementFiles.TryGetValue(TargetMediaFilePath, out path) && path != string.Empty)
			{
				TargetMediaFilePath = path;
				TargetMediaFileName = Path.GetFileName(path);
			}
		}

		/// <summary>
		/// A menu item's commands are kept as they are.
		/// </summary>
		public void ConvertAudioCommands(Sign sign, Zone zone, List<FenmeTecCmd> convertedFenmeTecCmds)
		{
		}

		public void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("interactiveMenuItem");
			writer.WriteElementString("index", Index.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("x", X.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("y", Y.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("width", Width.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("height", Height.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("selectedImageFileName", SelectedImageFileName);
			// A published item keeps its file names but writes empty paths.
			writer.WriteElementString("selectedImageFilePath", publish ? string.Empty : SelectedImageFilePath);
			writer.WriteElementString("unselectedImageFileName", UnselectedImageFileName);
			writer.WriteElementString("unselectedImageFilePath", publish ? string.Empty : UnselectedImageFilePath);
			writer.WriteElementString("upNavigationMenuItemIndex", UpNavigationMenuItemIndex.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("downNavigationMenuItemIndex", DownNavigationMenuItemIndex.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("leftNavigationMenuItemIndex", LeftNavigationMenuItemIndex.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("rightNavigationMenuItemIndex", RightNavigationMenuItemIndex.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("targetType", TargetType);
			writer.WriteElementString("targetMediaFileName", TargetMediaFileName);
			writer.WriteElementString("targetMediaFilePath", publish ? string.Empty : TargetMediaFilePath);
			writer.WriteElementString("targetImageFileTimeout", TargetImageFileTimeout);
			// A resolved state writes its current name. Otherwise the name read from XML is
			// written again, so an unresolved name survives a save.
			writer.WriteElementString("targetMediaState", TargetMediaState != null ? TargetMediaState.Name : TargetMediaStateName);
			FenmeTecCmd.WriteList(writer, "enterFenmeTecCmds", EnterFenmeTecCmds, publish);
			FenmeTecCmd.WriteList(writer, "exitFenmeTecCmds", ExitFenmeTecCmds, publish);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the "interactiveMenuItem" element the reader stands on; the target state is a
		/// name until the playlist matches it.
		/// </summary>
		public static InteractiveMenuItem ReadXml(XmlReader reader)
		{
			// The whole element is loaded, and each value below is looked up by element name, so
			// the order of the children does not matter.
			XElement element = BSEvent.LoadElement(reader);
			InteractiveMenuItem item = new InteractiveMenuItem();
			item.Index = GetInt(element, "index");
			item.X = GetInt(element, "x");
			item.Y = GetInt(element, "y");
			item.Width = GetInt(element, "width");
			item.Height = GetInt(element, "height");
			item.SelectedImageFileName = BSEvent.GetString(element, "selectedImageFileName");
			item.SelectedImageFilePath = BSEvent.GetString(element, "selectedImageFilePath");
			item.UnselectedImageFileName = BSEvent.GetString(element, "unselectedImageFileName");
			item.UnselectedImageFilePath = BSEvent.GetString(element, "unselectedImageFilePath");
			item.UpNavigationMenuItemIndex = GetInt(element, "upNavigationMenuItemIndex");
			item.DownNavigationMenuItemIndex = GetInt(element, "downNavigationMenuItemIndex");
			item.LeftNavigationMenuItemIndex = GetInt(element, "leftNavigationMenuItemIndex");
			item.RightNavigationMenuItemIndex = GetInt(element, "rightNavigationMenuItemIndex");
			item.TargetType = BSEvent.GetString(element, "targetType");
			item.TargetMediaFileName = BSEvent.GetString(element, "targetMediaFileName");
			item.TargetMediaFilePath = BSEvent.GetString(element, "targetMediaFilePath");
			item.TargetImageFileTimeout = BSEvent.GetString(element, "targetImageFileTimeout");
			// Only the name is kept here. TargetMediaState stays null until it is set from that
			// name.
			item.TargetMediaStateName = BSEvent.GetString(element, "targetMediaState");
			item.EnterFenmeTecCmds = FenmeTecCmd.ReadList(element.Element("enterFenmeTecCmds"));
			item.ExitFenmeTecCmds = FenmeTecCmd.ReadList(element.Element("exitFenmeTecCmds"));
			return item;
		}

		private static int GetInt(XElement element, string name)
		{
			int value;
			// Any missing or non-integer value gives -1, for the position and size as well as the
			// navigation indices. For example, "12" gives 12, while "abc" or an absent element
			// gives -1.
			return int.TryParse(BSEvent.GetString(element, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : -1;
		}
	}
}
