/*
 * Holds a Twitter ticker source on top of the RSS feed item, keeping the account and display
 * settings as plain strings plus one flag. FileName always mirrors UserName: the constructor,
 * ReadXml and EditItem each set both together. WriteToXml emits a twitterItem element with one
 * child per setting, and ReadXml reads those children back into a fresh item. EditItem copies
 * every setting into TwitterDlg and copies them back only when the dialog is confirmed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Ticker source that shows a Twitter user's tweets. The sample item of the RSS list has the
    /// user name "Twitter"; dropping it asks for the account (TwitterDlg).
    /// </summary>
    public class TwitterPlaylistItem : RSSFeedPlaylistItem
    {
        public TwitterPlaylistItem(string userName, string authToken, string encryptedTwitterSecrets, string updateInterval,
            bool restrictNumberOfTweets, string numberOfTweetsToShow)
        {
            UserName = userName;
            AuthToken = authToken;
            EncryptedTwitterSecrets = encryptedTwitterSecrets;
            UpdateInterval = updateInterval;
            RestrictNumberOfTweets = restrictNumberOfTweets;
            NumberOfTweetsToShow = numberOfTweetsToShow;
            // FileName carries the user name, so whatever the base item shows or compares by file
            // name sees the account name.
            FileName = userName;

            // Each new item draws its own ID from UniqueIDRandom, including the blank item ReadXml
            // builds.
            _uniqueID = UniqueIDRandom.Next();
        }

        public string UserName { get; set; }
        public string AuthToken { get; set; }
        public string EncryptedTwitterSecrets { get; set; }
        public string UpdateInterval { get; set; }
        public bool RestrictNumberOfTweets { get; set; }
        public string NumberOfTweetsToShow { get; set; }

        public override bool IsEqual(object obj)
        {
            TwitterPlaylistItem item = obj as TwitterPlaylistItem;
            // A null or a non-Twitter object fails the "as" cast and yields false; otherwise all
            // six settings must match and the base must agree too.
            return item != null && item.UserName == UserName && item.AuthToken == AuthToken &&
                item.EncryptedTwitterSecrets == EncryptedTwitterSecrets && item.UpdateInterval == UpdateInterval &&
                item.RestrictNumberOfTweets == RestrictNumberOfTweets && item.NumberOfTweetsToShow == NumberOfTweetsToShow && base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "Twitter";
        }

        public override ImageSource Thumbnail
        {
            get { return ((Image)Application.Current.TryFindResource("icon_mediaLarge_rss")).Source; }
        }

        public override ImageSource Icon
        {
            get { return ((Image)Application.Current.TryFindResource("icon_mediaSmall_rss")).Source; }
            // The setter discards the value, so the icon always comes from the shared RSS
            // resource.
            set { }
        }

        /// <summary>
        /// The bool is written with ToString, giving "True" or "False", which Boolean.Parse in
        /// ReadXml accepts.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("twitterItem");
            writer.WriteElementString("userName", UserName);
            writer.WriteElementString("authToken", AuthToken);
            writer.WriteElementString("encryptedTwitterSecrets", EncryptedTwitterSecrets);
            writer.WriteElementString("updateInterval", UpdateInterval);
            writer.WriteElementString("restrictNumberOfTweets", RestrictNumberOfTweets.ToString());
            writer.WriteElementString("numberOfTweetsToShow", NumberOfTweetsToShow);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The reader is on the twitterItem start element; reads up to its end tag.
        /// </summary>
        public static new TwitterPlaylistItem ReadXml(XmlReader reader)
        {
            // Empty strings and false are the defaults that stay for any child element the file
            // lacks.
            TwitterPlaylistItem item = new TwitterPlaylistItem(string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty);
            // Each ReadString on a child leaves the reader on that child's end tag; the next Read
            // moves to whitespace or the next child. The loop stops at the first node of another
            // type, normally the twitterItem end tag. Whitespace has an empty LocalName, so it
            // matches no case.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    // The chained assignment keeps FileName equal to UserName, as the constructor
                    // does.
                    case "userName": item.UserName = item.FileName = reader.ReadString(); break;
                    case "authToken": item.AuthToken = reader.ReadString(); break;
                    case "encryptedTwitterSecrets": item.EncryptedTwitterSecrets = reader.ReadString(); break;
                    case "updateInterval": item.UpdateInterval = reader.ReadString(); break;
                    // Boolean.Parse accepts "true" or "false" in any case and throws
                    // FormatException for other text, including an empty element.
                    case "restrictNumberOfTweets": item.RestrictNumberOfTweets = Boolean.Parse(reader.ReadString()); break;
                    case "numberOfTweetsToShow": item.NumberOfTweetsToShow = reader.ReadString(); break;
                }
            }
            return item;
        }

        public override void EditItem(Zone zone)
        {
            TwitterDlg dlg = new TwitterDlg();
            dlg.Owner = Window1.GetInstance();
            dlg.UserName = UserName;
            dlg.AuthToken = AuthToken;
            dlg.EncryptedTwitterSecrets = EncryptedTwitterSecrets;
            dlg.UpdateInterval = UpdateInterval;
            dlg.RestrictNumberOfTweets = RestrictNumberOfTweets;
            dlg.NumberOfTweetsToShow = NumberOfTweetsToShow;
            // ShowDialog returns false or null on Cancel or close, and the item then keeps its old
            // settings.
            if (dlg.ShowDialog() == true)
            {
                UserName = FileName = dlg.UserName;
                AuthToken = dlg.AuthToken;
                EncryptedTwitterSecrets = dlg.EncryptedTwitterSecrets;
                UpdateInterval = dlg.UpdateInterval;
                RestrictNumberOfTweets = dlg.RestrictNumberOfTweets;
                NumberOfTweetsToShow = dlg.NumberOfTweetsToShow;
            }
        }
    }
}
