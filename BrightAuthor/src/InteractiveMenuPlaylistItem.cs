/*
 * Models an interactive menu state in a playlist: a background image, eight optional navigation
 * events (up, down, left, right, enter, back, next clip, previous clip) and an ordered list of
 * InteractiveMenuItem children that refer to one another by index. Cloning, equality, XML writing
 * and XML reading each walk this same set of fields. As a result, a field handled by only some of
 * them will not survive a clone or a save-and-reload, or will not take part in comparison. ReadXml
 * rebuilds the item from the elements WriteToXml produces and re-registers a flagged background
 * image with the sign's image buffer pool. The publish, duplicate-search, replacement, broken-link
 * and image-file walks handle the background image here, then recurse into every menu item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    public class InteractiveMenuPlaylistItem : MediaPlaylistItem, IBrokenLinkFixer
    {
        /// <summary>
        /// Large icon resource loaded in the constructor; Thumbnail hands out its Source.
        /// </summary>
        private Image _thumbnail;

        /// <summary>
        /// Bare file name of the background image; Publish and published XML combine it with
        /// BackgroundImageFileNameSuffix to form the name used on the device.
        /// </summary>
        public string BackgroundImageFileName { get; set; }
        public string BackgroundImageFileNameSuffix { get; set; }
        /// <summary>
        /// Local path of the background image; it is the key for the image buffer pool, duplicate
        /// detection, media replacement and broken-link checks.
        /// </summary>
        public string BackgroundImageFilePath { get; set; }
        public bool NavigateToLastSelectedOnEntry { get; set; }
        public BSEvent UpNavigationEvent { get; set; }
        public BSEvent DownNavigationEvent { get; set; }
        public BSEvent LeftNavigationEvent { get; set; }
        public BSEvent RightNavigationEvent { get; set; }
        public BSEvent EnterNavigationEvent { get; set; }
        public BSEvent BackNavigationEvent { get; set; }
        public BSEvent NextClipNavigationEvent { get; set; }
        public BSEvent PreviousClipNavigationEvent { get; set; }
        /// <summary>
        /// Ordered menu entries whose Index values must match their list positions, because the
        /// entries' navigation indices point at one another by those numbers.
        /// </summary>
        public List<InteractiveMenuItem> InteractiveMenuItems { get; set; }

        #region constructors

        /// <summary>
        /// The state name is kept in FileName; the navigation events and InteractiveMenuItems are
        /// left null until assigned, and every method below checks them for null.
        /// </summary>
        public InteractiveMenuPlaylistItem(string stateName)
        {
            FileName = stateName;
            NavigateToLastSelectedOnEntry = false;

            // IDs come from one shared Random, so items created in quick succession draw
            // different values; uniqueness is still not guaranteed by this code.
            _uniqueID = UniqueIDRandom.Next();

            // FindResource throws if a key is not in the application resources, so construction
            // fails rather than leaving the icons null.
            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_interactiveMenu");
            _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_interactiveMenu");
        }

        #endregion

        #region standard methods

        /// <summary>
        /// A new instance is built from the state name, the menu-specific fields are deep-copied by
        /// CopyMembers, and the base Copy then handles the inherited state.
        /// </summary>
        public override object Clone()
        {
            InteractiveMenuPlaylistItem clonedInteractiveMenuPlaylistItem =
                new InteractiveMenuPlaylistItem(_fileName);

            CopyMembers(this, clonedInteractiveMenuPlaylistItem);

            return Copy(clonedInteractiveMenuPlaylistItem);
        }

        public override object CloneWithNewUniqueID()
        {
            InteractiveMenuPlaylistItem clonedInteractiveMenuPlaylistItem =
                new InteractiveMenuPlaylistItem(_fileName);

            // The clone is given a fresh draw from the shared Random, so it is not tied to the
            // source's ID.
            clonedInteractiveMenuPlaylistItem._uniqueID = UniqueIDRandom.Next();

            CopyMembers(this, clonedInteractiveMenuPlaylistItem);

            return Copy(clonedInteractiveMenuPlaylistItem);
        }

        /// <summary>
        /// Each non-null navigation event and each menu item is cloned rather than shared, so
        /// editing the copy leaves the source untouched; a null event on the source stays null on
        /// the destination because the constructor never sets it.
        /// </summary>
        private void CopyMembers(InteractiveMenuPlaylistItem source, InteractiveMenuPlaylistItem destination)
        {
            destination.BackgroundImageFileName = source.BackgroundImageFileName;
            destination.BackgroundImageFileNameSuffix = source.BackgroundImageFileNameSuffix;
            destination.BackgroundImageFilePath = source.BackgroundImageFilePath;
            destination.NavigateToLastSelectedOnEntry = source.NavigateToLastSelectedOnEntry;

            if (source.UpNavigationEvent != null)
            {
                destination.UpNavigationEvent = (BSEvent) source.UpNavigationEvent.Clone();
            }

            if (source.DownNavigationEvent != null)
            {
                destination.DownNavigationEvent = (BSEvent) source.DownNavigationEvent.Clone();
            }

            if (source.LeftNavigationEvent != null)
            {
                destination.LeftNavigationEvent = (BSEvent) source.LeftNavigationEvent.Clone();
            }

            if (source.RightNavigationEvent != null)
            {
                destination.RightNavigationEvent = (BSEvent) source.RightNavigationEvent.Clone();
            }

            if (source.EnterNavigationEvent != null)
            {
                destination.EnterNavigationEvent = (BSEvent) source.EnterNavigationEvent.Clone();
            }

            if (source.BackNavigationEvent != null)
            {
                destination.BackNavigationEvent = (BSEvent) source.BackNavigationEvent.Clone();
            }

            if (source.NextClipNavigationEvent != null)
            {
                destination.NextClipNavigationEvent = (BSEvent) source.NextClipNavigationEvent.Clone();
            }

            if (source.PreviousClipNavigationEvent != null)
            {
                destination.PreviousClipNavigationEvent = (BSEvent) source.PreviousClipNavigationEvent.Clone();
            }

            if (source.InteractiveMenuItems != null)
            {
                // The list is created only when the source has entries, so an empty source list
                // leaves the destination's list null; IsEqual treats null and empty the same, so
                // the clone still compares equal.
                if (source.InteractiveMenuItems.Count > 0)
                {
                    destination.InteractiveMenuItems = new List<InteractiveMenuItem>();
                }

                foreach (var item in source.InteractiveMenuItems)
                {
                    destination.InteractiveMenuItems.Add(item.Clone());
                }
            }
        }

        /// <summary>
        /// Compares image fields, the entry flag, the eight events and the menu items in that
        /// order, and returns false at the first difference before deferring to the base
        /// comparison.
        /// </summary>
        public override bool IsEqual(Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to PlaylistItem return false.
            if (GetType() != obj.GetType())
            {
                // The exact runtime types must match, so a subclass instance never equals a plain
                // InteractiveMenuPlaylistItem.
                return false;
            }

            InteractiveMenuPlaylistItem p = (InteractiveMenuPlaylistItem) obj;
            if (p.BackgroundImageFileName != BackgroundImageFileName ||
                p.BackgroundImageFileNameSuffix != BackgroundImageFileNameSuffix ||
                p.BackgroundImageFilePath != BackgroundImageFilePath)
            {
                return false;
            }

            if (p.NavigateToLastSelectedOnEntry != NavigateToLastSelectedOnEntry)
            {
                return false;
            }

            if (!NavigationItemsEqual(p.UpNavigationEvent, UpNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.DownNavigationEvent, DownNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.LeftNavigationEvent, LeftNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.RightNavigationEvent, RightNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.EnterNavigationEvent, EnterNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.BackNavigationEvent, BackNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.NextClipNavigationEvent, NextClipNavigationEvent))
            {
                return false;
            }

            if (!NavigationItemsEqual(p.PreviousClipNavigationEvent, PreviousClipNavigationEvent))
            {
                return false;
            }

            // Null and empty count as "no items" on both sides: one item with a null list and one
            // with an empty list pass this check together.
            bool pMenuItemsExist = p.InteractiveMenuItems != null && p.InteractiveMenuItems.Count > 0;
            bool menuItemsExist = InteractiveMenuItems != null && InteractiveMenuItems.Count > 0;

            if (pMenuItemsExist != menuItemsExist)
            {
                return false;
            }

            // Items are compared position by position, so the same entries in a different order
            // make the two menus unequal.
            if (pMenuItemsExist && menuItemsExist)
            {
                if (p.InteractiveMenuItems.Count != InteractiveMenuItems.Count)
                {
                    return false;
                }

                for (int i = 0; i < p.InteractiveMenuItems.Count; ++i)
                {
                    if (!p.InteractiveMenuItems[i].IsEqual(InteractiveMenuItems[i]))
                    {
                        return false;
                    }
                }
            }

            // Only when every menu-specific field matches does the inherited state decide the
            // result.
            return base.IsEqual(obj);
        }

        /// <summary>
        /// Both null counts as equal and exactly one null as unequal; otherwise the events' own
        /// IsEqual decides. For example, (null, null) gives true and (event, null) gives false.
        /// </summary>
        private bool NavigationItemsEqual(BSEvent userEvent1, BSEvent userEvent2)
        {
            if (userEvent1 != null || userEvent2 != null)
            {
                // one of them is non-null
                if (userEvent1 == null || userEvent2 == null)
                {
                    return false;
                }

                if (!userEvent1.IsEqual(userEvent2))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The hash comes from the base class alone, so the fields compared in IsEqual do not
        /// change it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
        
        public override string Description()
        {
            string description = "InteractiveMenu";
            return description;
        }

        /// <summary>
        /// The getter returns the menu resource icon; the setter discards any value assigned.
        /// </summary>
        public override ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
            set { }
        }

        /// <summary>
        /// Writes one interactiveMenuItem element whose children are read back by ReadXml, which
        /// accepts them in any order.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("interactiveMenuItem");

            writer.WriteElementString("stateName", FileName);

            // The background element is written whenever the path is anything but the empty
            // string, which is ReadXml's default when no background element is present.
            if (BackgroundImageFilePath != String.Empty)
            {
                writer.WriteStartElement("backgroundImage");

                // The flag records that this path is in the sign's image buffer pool so ReadXml
                // can register it again on load.
                if (Sign.IsInImageBufferPool(BackgroundImageFilePath))
                {
                    writer.WriteAttributeString("useImageBuffer", "True");
                }

                // Project files keep name, suffix and path so the item can be rebuilt locally;
                // published files carry only the suffixed file name the device will find.
                if (!publish)
                {
                    writer.WriteAttributeString("name", BackgroundImageFileName);
                    writer.WriteAttributeString("suffix", BackgroundImageFileNameSuffix);
                    writer.WriteAttributeString("path", BackgroundImageFilePath);
                }
                else
                {
                    string suffix = BrightAuthorUtils.AppendSuffixToFileName(BackgroundImageFileName, BackgroundImageFileNameSuffix);
                    writer.WriteAttributeString("name", suffix);
                }

                writer.WriteEndElement();
            }

            // bool.ToString writes "True" or "False", which is the form Convert.ToBoolean in
            // ReadXml accepts.
            writer.WriteElementString("navigateToLastSelectedOnEntry", NavigateToLastSelectedOnEntry.ToString());

            // Each event is wrapped in its own named element holding the event's XML; an absent
            // event writes nothing and reads back as null.
            if (UpNavigationEvent != null)
            {
                writer.WriteStartElement("upNavigationEvent");
                UpNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (DownNavigationEvent != null)
            {
                writer.WriteStartElement("downNavigationEvent");
                DownNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (LeftNavigationEvent != null)
            {
                writer.WriteStartElement("leftNavigationEvent");
                LeftNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (RightNavigationEvent != null)
            {
                writer.WriteStartElement("rightNavigationEvent");
                RightNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (EnterNavigationEvent != null)
            {
                writer.WriteStartElement("enterNavigationEvent");
                EnterNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (BackNavigationEvent != null)
            {
                writer.WriteStartElement("backNavigationEvent");
                BackNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (NextClipNavigationEvent != null)
            {
                writer.WriteStartElement("nextClipNavigationEvent");
                NextClipNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (PreviousClipNavigationEvent != null)
            {
                writer.WriteStartElement("previousClipNavigationEvent");
                PreviousClipNavigationEvent.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            // No container is written for a null or empty list, and ReadXml then leaves the list
            // null.
            if (InteractiveMenuItems != null && InteractiveMenuItems.Count > 0)
            {
                writer.WriteStartElement("interactiveMenuItems");

                foreach (var menuItem in InteractiveMenuItems)
                {
                    menuItem.WriteToXml(writer, publish);
                }
                
                writer.WriteEndElement();
            }
            
            writer.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader positioned on the interactiveMenuItem element; it gathers each child
        /// value into locals and builds the item only after the loop.
        /// </summary>
        public static InteractiveMenuPlaylistItem ReadXml(XmlReader reader)
        {
            string stateName = string.Empty;
            string imageName = string.Empty;
            string imageSuffix = string.Empty;
            string imagePath = string.Empty;
            bool useImageBuffer = false;
            bool navigateToLastSelectedOnEntry = false;
            BSEvent upNavigationEvent = null;
            BSEvent downNavigationEvent = null;
            BSEvent leftNavigationEvent = null;
            BSEvent rightNavigationEvent = null;
            BSEvent enterNavigationEvent = null;
            BSEvent backNavigationEvent = null;
            BSEvent nextClipNavigationEvent = null;
            BSEvent previousClipNavigationEvent = null;
            List<InteractiveMenuItem> interactiveMenuItems = null;

            // The loop continues over element and whitespace nodes and stops at the first other
            // node, such as the closing tag of the enclosing element.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "stateName":
                        stateName = reader.ReadElementString();
                        break;
                    // Only attributes are read and the reader stays on the element; in published
                    // XML suffix and path are absent, so GetAttribute returns null for them.
                    case "backgroundImage":
                        imageName = reader.GetAttribute("name");
                        imageSuffix = reader.GetAttribute("suffix");
                        imagePath = reader.GetAttribute("path");
                        useImageBuffer = UserPreferences.ConvertStringToBool(reader.GetAttribute("useImageBuffer"));
                        break;
                    case "navigateToLastSelectedOnEntry":
                        // Convert.ToBoolean accepts "True"/"False" in any case and throws
                        // FormatException for other text.
                        navigateToLastSelectedOnEntry = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "upNavigationEvent":
                        upNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "downNavigationEvent":
                        downNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "leftNavigationEvent":
                        leftNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "rightNavigationEvent":
                        rightNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "enterNavigationEvent":
                        enterNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "backNavigationEvent":
                        backNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "nextClipNavigationEvent":
                        nextClipNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "previousClipNavigationEvent":
                        previousClipNavigationEvent = InteractiveMenuPlaylistItem.ReadNavigationXml(reader);
                        break;
                    case "interactiveMenuItems":
                        interactiveMenuItems = InteractiveMenuPlaylistItem.ReadInteractiveMenuItems(reader);
                        break;

                }
            }

            // Registering here, before the item is built, restores the pool entry WriteToXml
            // flagged, using the file's current size on disk.
            if (useImageBuffer)
            {
                int nBytes = BrightAuthorUtils.GetImageFileSize(imagePath);
                Sign.AddImageBufferPoolItem(imagePath, imageName, nBytes);
            }

            InteractiveMenuPlaylistItem interactiveMenuPlaylistItem = new InteractiveMenuPlaylistItem(stateName);
            interactiveMenuPlaylistItem.BackgroundImageFileName = imageName;
            interactiveMenuPlaylistItem.BackgroundImageFileNameSuffix = imageSuffix;
            interactiveMenuPlaylistItem.BackgroundImageFilePath = imagePath;
            interactiveMenuPlaylistItem.NavigateToLastSelectedOnEntry = navigateToLastSelectedOnEntry;
            interactiveMenuPlaylistItem.UpNavigationEvent = upNavigationEvent;
            interactiveMenuPlaylistItem.DownNavigationEvent = downNavigationEvent;
            interactiveMenuPlaylistItem.LeftNavigationEvent = leftNavigationEvent;
            interactiveMenuPlaylistItem.RightNavigationEvent = rightNavigationEvent;
            interactiveMenuPlaylistItem.EnterNavigationEvent = enterNavigationEvent;
            interactiveMenuPlaylistItem.BackNavigationEvent = backNavigationEvent;
            interactiveMenuPlaylistItem.NextClipNavigationEvent = nextClipNavigationEvent;
            interactiveMenuPlaylistItem.PreviousClipNavigationEvent = previousClipNavigationEvent;
            interactiveMenuPlaylistItem.InteractiveMenuItems = interactiveMenuItems;

            return interactiveMenuPlaylistItem;
        }

        /// <summary>
        /// Collects each interactiveMenuItem child in document order; children with other names are
        /// skipped, and a container without children yields an empty list.
        /// </summary>
        private static List<InteractiveMenuItem> ReadInteractiveMenuItems(XmlReader reader)
        {
            List<InteractiveMenuItem> interactiveMenuItems = new List<InteractiveMenuItem>();

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "interactiveMenuItem":
                        InteractiveMenuItem item = InteractiveMenuItem.ReadXml(reader);
                        interactiveMenuItems.Add(item);
                        break;
                }
            }

            return interactiveMenuItems;
        }

        /// <summary>
        /// Reads the wrapper's content: a userEvent or userDefinedEvent child becomes the event, a
        /// later one replacing an earlier one, and null is returned when neither appears.
        /// </summary>
        private static BSEvent ReadNavigationXml(XmlReader reader)
        {
            BSEvent navigationEvent = null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "userEvent":
                        navigationEvent = UserEvent.ReadXml(reader);
                        break;
                    case "userDefinedEvent":
                        // User-defined events are resolved through MatchUserDefinedEvent instead
                        // of being built from the XML like userEvent.
                        navigationEvent = UserDefinedEvent.MatchUserDefinedEvent(reader);
                        break;
                }
            }
            return navigationEvent;
        }

        /// <summary>
        /// Adds the background image under its suffixed name, keeping the bare name and local path
        /// alongside, then lets each menu item add its own files.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            // A null or empty file name means no background image, and nothing is published for it.
            if (!String.IsNullOrEmpty(BackgroundImageFileName))
            {
                string fileNameWithSuffix = BrightAuthorUtils.AppendSuffixToFileName(BackgroundImageFileName, BackgroundImageFileNameSuffix);
                publishFiles.Add(new PublishFile() { FileName = fileNameWithSuffix, FileNameWithoutSuffix = BackgroundImageFileName, FilePath = BackgroundImageFilePath, FileIsLocal = true });
            }

            // publish submenu items
            if (InteractiveMenuItems != null)
            {
                foreach (var item in InteractiveMenuItems)
                {
                    item.Publish(publishFiles);
                }
            }
        }

        /// <summary>
        /// The background image is checked first, then each menu item adds its own media to the
        /// same fileSpecs and duplicateFileList.
        /// </summary>
        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            if (BackgroundImageFileName != String.Empty)
            {
                BrightAuthorUtils.FindDuplicateMediaFiles(BackgroundImageFileName, BackgroundImageFilePath, fileSpecs, duplicateFileList);
            }

            if (InteractiveMenuItems != null)
            {
                foreach (var item in InteractiveMenuItems)
                {
                    item.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
                }
            }
        }

        /// <summary>
        /// The replacement map is keyed by the old local path; a background image whose path is not
        /// a key is left as is.
        /// </summary>
        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
            if (!String.IsNullOrEmpty(BackgroundImageFileName) && replacementFiles.ContainsKey(BackgroundImageFilePath))
            {
                string replacementFilePath = replacementFiles[BackgroundImageFilePath];

                // The buffer pool entry is moved before BackgroundImageFilePath is overwritten,
                // since the old path is needed to find it.
                BrightAuthorUtils.ReplaceMediaFileInImageBuffer(BackgroundImageFilePath, replacementFilePath);

                BackgroundImageFilePath = replacementFilePath;
                // The name comes from the replacement path, e.g. a path ending in new.jpg gives
                // new.jpg, and the suffix is replaced by the caller's fileNameSuffix.
                BackgroundImageFileName = Path.GetFileName(replacementFilePath);
                BackgroundImageFileNameSuffix = fileNameSuffix;
            }

            if (InteractiveMenuItems != null)
            {
                foreach (var item in InteractiveMenuItems)
                {
                    item.ReplaceMediaFiles(replacementFiles, preserveStateNames, fileNameSuffix);
                }
            }
        }
        /// <summary>
        /// Reports this item itself, not the path, when its background file is missing; menu items
        /// then report their own broken links into the same list.
        /// </summary>
        public override void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            if (!String.IsNullOrEmpty(BackgroundImageFilePath) && !File.Exists(BackgroundImageFilePath))
            {
                brokenLinks.Add(this);
            }

            if (InteractiveMenuItems != null)
            {
                foreach (var item in InteractiveMenuItems)
                {
                    item.FindBrokenMediaLinks(brokenLinks);
                }
            }
        }

        /// <summary>
        /// Exposes the background path for broken-link repair; setting it changes only the path,
        /// leaving BackgroundImageFileName and the suffix as they were.
        /// </summary>
        public string ItemFilePath
        {
            get
            {
                return BackgroundImageFilePath;
            }
            set
            {
                BackgroundImageFilePath = value;
            }
        }

        /// <summary>
        /// Removes the first menu item that targets the transition's media state, matched by object
        /// or by name, and keeps the remaining entries' cross-references consistent.
        /// </summary>
        public void RemoveInternalTransition(Transition transition)
        {

            if (InteractiveMenuItems != null)
            {
                foreach (var item in InteractiveMenuItems)
                {
                    if (item.TargetType == "mediaState" && (item.TargetMediaState == transition.TargetMediaState || item.TargetMediaStateName == transition.TargetMediaState.Name))
                    {
                        // References are fixed before removal, while item.Index still holds the
                        // deleted entry's old number.
                        UpdateNavigationReferencesAfterDelete(InteractiveMenuItems, item.Index);
                        InteractiveMenuItems.Remove(item);

                        // Renumbering after removal closes the gap so that each Index again equals
                        // the list position the shifted references now expect.
                        UpdateMenuItemIndices(InteractiveMenuItems);
                        // Leaving the loop here is required: continuing a foreach over a list that
                        // was just modified throws InvalidOperationException.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For every other item, a direction that pointed at the deleted index becomes -1 and any
        /// higher index drops by one. With index 2 deleted, Up 2 becomes -1, Down 4 becomes 3 and
        /// Left 1 stays 1.
        /// </summary>
        public static void UpdateNavigationReferencesAfterDelete(List<InteractiveMenuItem> interactiveMenuItems, int deleteMenuItemIndex)
        {
            foreach (var item in interactiveMenuItems) 
            {
               if (item.Index != deleteMenuItemIndex)
               {
                  if (item.UpNavigationMenuItemIndex == deleteMenuItemIndex)
                  {
                      item.UpNavigationMenuItemIndex = -1;
                  }
                  else if (item.UpNavigationMenuItemIndex >  deleteMenuItemIndex)
                  {
                      item.UpNavigationMenuItemIndex -= 1;
                  }

                  if (item.DownNavigationMenuItemIndex == deleteMenuItemIndex)
                  {
                      item.DownNavigationMenuItemIndex = -1;
                  }
                  else if (item.DownNavigationMenuItemIndex >  deleteMenuItemIndex)
                  {
                      item.DownNavigationMenuItemIndex -= 1;
                  }

                  if (item.LeftNavigationMenuItemIndex == deleteMenuItemIndex)
                  {
                      item.LeftNavigationMenuItemIndex = -1;
                  }
                  else if (item.LeftNavigationMenuItemIndex >  deleteMenuItemIndex)
                  {
                      item.LeftNavigationMenuItemIndex -= 1;
                  }

                  if (item.RightNavigationMenuItemIndex == deleteMenuItemIndex)
                  {
                      item.RightNavigationMenuItemIndex = -1;
                  }
                  else if (item.RightNavigationMenuItemIndex >  deleteMenuItemIndex)
                  {
                      item.RightNavigationMenuItemIndex -= 1;
                  }
               }
            }
        }

        /// <summary>
        /// Assigns 0, 1, 2 and so on in list order, overwriting whatever Index values the entries
        /// had.
        /// </summary>
        public static void UpdateMenuItemIndices(List<InteractiveMenuItem> interactiveMenuItems) 
        {
            int index = 0;
            foreach (var item in interactiveMenuItems)
            {
                item.Index = index++;
            }            
        }

        /// <summary>
        /// Collects distinct image paths as dictionary keys with null values; a path already
        /// present is skipped, then each menu item adds its own images.
        /// </summary>
        public override void GetImageFiles(Dictionary<string, object> imagePaths)
        {
            // Background Image File
            if (BackgroundImageFilePath != null && !imagePaths.ContainsKey(BackgroundImageFilePath))
            {
                imagePaths.Add(BackgroundImageFilePath, null);
            }
            
            // Interactive Menu items
            if (InteractiveMenuItems != null)
            {
                foreach (var menuItem in InteractiveMenuItems)
                {
                   menuItem.GetImageFiles(imagePaths);
                }
            }
        }

        /// <summary>
        /// Only the eight navigation events of this menu are reported here; the menu items are not
        /// visited.
        /// </summary>
        public override void GetUsedUserDefinedEvents(Dictionary<string, UserDefinedEvent> usedUserDefinedEvents)
        {
            AddUsedUserDefinedEvent(UpNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(DownNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(LeftNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(RightNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(EnterNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(BackNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(NextClipNavigationEvent, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(PreviousClipNavigationEvent, usedUserDefinedEvents);
        }

        /// <summary>
        /// Runs the same eight events through the base check for user-defined events that are
        /// missing from the project.
        /// </summary>
        public override void GetMissingUserDefinedEvents(Dictionary<string, UserDefinedEvent> missingUserDefinedEvents)
        {
            AddInvalidUserDefinedEvent(UpNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(DownNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(LeftNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(RightNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(EnterNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(BackNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(NextClipNavigationEvent, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(PreviousClipNavigationEvent, missingUserDefinedEvents);
        }

        /// <summary>
        /// All audio command conversion is done by the menu items; with no list there is nothing to
        /// convert.
        /// </summary>
        public override void ConvertAudioCommands(Sign sign, Zone zone, List<FenmeTecCmd> convertedFenmeTecCmds)
        {
            if (InteractiveMenuItems == null)
            {
                return;
            }

            foreach (var item in InteractiveMenuItems)
            {
                item.ConvertAudioCommands(sign, zone, convertedFenmeTecCmds);
            }
        }

        /// <summary>
        /// Passes each of the eight navigation events with the current user-defined event
        /// collection to the base UpdateUserDefinedEvent.
        /// </summary>
        public override void UpdateUserDefinedEvents(System.Collections.ObjectModel.ObservableCollection<UserDefinedEvent> userDefinedEvents)
        {
            UpdateUserDefinedEvent(UpNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(DownNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(LeftNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(RightNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(EnterNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(BackNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(NextClipNavigationEvent, userDefinedEvents);
            UpdateUserDefinedEvent(PreviousClipNavigationEvent, userDefinedEvents);
        }

    }
}
