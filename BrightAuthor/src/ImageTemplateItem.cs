/*
 * Describes an image placed in a template by its file path. It carries that path through copying,
 * equality, XML save and load, publishing, duplicate detection, media replacement and broken-link
 * checks. Each override handles FilePath first and then hands the same arguments to the
 * TemplateItem base, so the shared base fields follow the same path. A preview playback
 * counterpart is built from this item on request. The IBrokenLinkFixer member lets a link fixer
 * read and rewrite the path.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public class ImageTemplateItem : TemplateItem, IBrokenLinkFixer
    {
        public string FilePath { get; set; }

        /// <summary>
        /// The new instance is created here so the result keeps this exact type; base.Copy fills
        /// the shared TemplateItem fields into it and returns it.
        /// </summary>
        public override object Copy()
        {
            ImageTemplateItem imageTemplateItem = new ImageTemplateItem();
            imageTemplateItem.FilePath = FilePath;

            return base.Copy(imageTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            // Requires an exact type match, so an instance of a subclass never compares equal to a
            // plain ImageTemplateItem, even with the same path.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (((ImageTemplateItem)obj).FilePath != FilePath)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override BrightAuthor.Preview.PlaybackTemplateItem GetPlaybackTemplateItem(BrightAuthor.Preview.PlaybackZone playbackZone)
        {
            return new BrightAuthor.Preview.PlaybackImageTemplateItem(this, playbackZone);
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("imageTemplateItem");

            // Published output names only the file, e.g. C:\media\logo.png is written as fileName
            // logo.png, the same name Publish gives the file; the saved project keeps the full
            // path under filePath.
            if (publish)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
                string fileName = fileInfo.Name;
                writer.WriteElementString("fileName", fileName);
            }
            else
            {
                writer.WriteElementString("filePath", FilePath);
            }

            base.WriteToXml(writer, publish);

            writer.WriteEndElement();
        }

        public static ImageTemplateItem ReadXml(System.Xml.XmlReader reader)
        {
            ImageTemplateItem imageTemplateItem = new ImageTemplateItem();

            // Reads child elements until the first node that is neither an element nor whitespace,
            // such as the closing tag of the enclosing element; only filePath is handled here and
            // every other name goes to the base reader.
            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "filePath")
                {
                    imageTemplateItem.FilePath = reader.ReadString();
                }
                else
                {
                    TemplateItem.ReadXml(reader, imageTemplateItem, reader.LocalName);
                }
            }

            return imageTemplateItem;
        }

        public override void Publish(List<PublishFile> publishFiles)
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(FilePath);
            PublishFile publishFile = new PublishFile();
            publishFile.FileName = fileInfo.Name;
            // Both name fields get the full file name with its extension, e.g. logo.png, while
            // FilePath keeps the full source path.
            publishFile.FileNameWithoutSuffix = fileInfo.Name;
            publishFile.FilePath = FilePath;
            publishFile.FileIsLocal = true;
            publishFiles.Add(publishFile);

            base.Publish(publishFiles);
        }

        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            BrightAuthorUtils.FindDuplicateMediaFiles(new System.IO.FileInfo(FilePath).Name, FilePath, fileSpecs, duplicateFileList);
            base.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
        }

        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles)
        {
            // Lookup is by exact string match on the full current path; a path absent from the map
            // is left unchanged.
            if (replacementFiles.ContainsKey(FilePath))
            {
                string newPath = replacementFiles[FilePath];
                FilePath = newPath;
            }

            base.ReplaceMediaFiles(replacementFiles);
        }

        public override void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            // A null or empty path counts as no link rather than a broken one; only a non-empty
            // path that does not exist on disk adds this item to the list.
            if ((!string.IsNullOrEmpty(FilePath)) && (!System.IO.File.Exists(FilePath)))
            {
                brokenLinks.Add(this);
            }
        }

        #region IBrokenLinkFixer Members

        /// <summary>
        /// Exposes FilePath for IBrokenLinkFixer, so setting it here changes the path used by every
        /// other member.
        /// </summary>
        public string ItemFilePath
        {
            get
            {
                return FilePath;
            }
            set
            {
                FilePath = value;
            }
        }

        #endregion
    }
}
