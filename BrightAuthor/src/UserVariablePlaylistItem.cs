/*
 * Models a ticker source that names a user variable, built on RSSFeedPlaylistItem. The
 * UserVariableName setter keeps the stored name and the file name in step and raises a change
 * notification. The constructor, both clone methods, ReadXml and EditItem all set the name through
 * that setter. Only the name is written to XML, so on reading, the file name is rebuilt from it.
 * EditItem shows a dialog seeded with the current name and writes the result back only when the
 * dialog is accepted.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace BrightAuthor
{
    public class UserVariablePlaylistItem : RSSFeedPlaylistItem
    {
        /// <summary>
        /// The setter turns null into an empty string, so this field is never null.
        /// </summary>
        private string _userVariableName = string.Empty;
        private Image _thumbnailImageUserVariable;
        private Image _iconImageUserVariable;

        //--------------------------------------------------------------
        //
        // Constructor.
        //
        //--------------------------------------------------------------
        public UserVariablePlaylistItem(string userVariableName)
        {
            // Going through the property rather than the field also sets FileName and raises the
            // change notification.
            UserVariableName = userVariableName;

            var rand = UniqueIDRandom;
            _uniqueID = rand.Next();

            // TryFindResource returns null instead of throwing when a key is missing.
            _iconImageUserVariable = (Image)Application.Current.TryFindResource("icon_mediaSmall_userVariable");
            _thumbnailImageUserVariable = (Image)Application.Current.TryFindResource("icon_mediaLarge_userVariable");
        }

        //--------------------------------------------------------------
        //
        // Clone.
        //
        //--------------------------------------------------------------
        public override object Clone()
        {
            var item = new UserVariablePlaylistItem(_userVariableName);
            // The constructor already derived FileName from the name; this assignment copies the
            // source's current FileName over it instead.
            item.FileName = FileName;
            return Copy(item);
        }

        public override object CloneWithNewUniqueID()
        {
            var item = new UserVariablePlaylistItem(_userVariableName);
            item.FileName = FileName;

            var rand = UniqueIDRandom;
            item._uniqueID = rand.Next();

            return item;
        }

        //--------------------------------------------------------------
        //
        // IsEqual
        //
        //--------------------------------------------------------------
        public override bool IsEqual(Object obj)
        {
            // Check for null and compare run-time types.
            if (obj == null || this.GetType() != obj.GetType()) return false;

            UserVariablePlaylistItem liveItem = (UserVariablePlaylistItem)obj;

            // Two unnamed items both hold "" and so pass this check.
            if (liveItem._userVariableName != _userVariableName)
                return false;

            return (base.IsEqual(obj));
        }

        //--------------------------------------------------------------
        //
        // Description.
        //
        //--------------------------------------------------------------
        public override string Description()
        {
            return ("UserVariable");
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string UserVariableName
        {
            get
            {
                return _userVariableName;
            }
            set
            {
                // Example: null or "" stores "" with file name "User Variable"; "Score" stores
                // "Score" and also uses it as the file name.
                if (string.IsNullOrEmpty(value))
                {
                    _userVariableName = string.Empty;
                    FileName = "User Variable";
                }
                else
                {
                    _userVariableName = value;
                    FileName = UserVariableName;
                }
                OnPropertyChanged("UserVariableName");
            }
        }

        public override ImageSource Thumbnail
        {
            get
            {
                return _thumbnailImageUserVariable.Source;
            }

        }
        public override ImageSource Icon
        {
            get
            {
                return _iconImageUserVariable.Source;
            }
            // The empty setter discards assignments, so the icon always comes from the resource
            // found in the constructor.
            set
            {
            }
        }

        //--------------------------------------------------------------
        //
        // WriteToXml.
        //
        //--------------------------------------------------------------
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            // The arguments other than the writer are not used, and FileName is not written.
            writer.WriteStartElement("userVariableInTickerItem");

            writer.WriteElementString("userVariableName", _userVariableName);
            writer.WriteEndElement();
        }

        //--------------------------------------------------------------
        //
        // ReadXml
        //
        //--------------------------------------------------------------
        public static new UserVariablePlaylistItem ReadXml(XmlReader reader)
        {
            string strUserVariableName = string.Empty;

            // Only a userVariableName element is read; other elements are passed over, and the
            // loop stops at the first node that is neither an element nor whitespace.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element ||
                                     reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "userVariableName")
                    strUserVariableName = reader.ReadString();
            }
            // If no userVariableName element was found, the name stays "" and the file name
            // becomes "User Variable".
            var newItem = new UserVariablePlaylistItem(strUserVariableName);
            return newItem;
        }

        public override void EditItem(Zone zone)
        {
            TickerSourceUserVariableDlg dlg = new TickerSourceUserVariableDlg();
            dlg.Owner = Window1.GetInstance();
            dlg.UserVariableName = UserVariableName;

            // ShowDialog returns a nullable bool, so comparing to true treats both false and null
            // as cancel, leaving the name unchanged.
            bool bRetVal = dlg.ShowDialog() == true;

            if (bRetVal == true)
            {
                UserVariableName = dlg.UserVariableName;
            }
        }
    }
}
