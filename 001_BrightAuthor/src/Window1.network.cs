using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's network members: the shared NetworkMgr, signing in, and the commands of dynamic and tagged playlists on the network.
    /// </summary>
    public partial class Window1
    {
        private const string DynamicPlaylistFilesFilter = "Dynamic playlist files (*.xml)|*.xml|All files (*.*)|*.*";

        public NetworkMgr NetworkMgr
        {
            get { return NetworkMgr.GetInstance(); }
        }

        /// <summary>
        /// Signs in to the network through the shared NetworkMgr; false when the user cancels.
        /// </summary>
        public bool SignInToBNM()
        {
            return NetworkMgr.SignInToBNM();
        }

        /// <summary>
        /// There is no editor for dynamic playlists: a new one is the media files chosen, saved under
        /// the name of its file, then uploaded to the network.
        /// </summary>
        private void NewDynamicPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!SignInToBNM()) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = DynamicPlaylistFilesFilter;
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            DynamicPlaylist dynamicPlaylist = new DynamicPlaylist(Path.GetFileNameWithoutExtension(saveFileDialog.FileName));
            foreach (PlaylistItem playlistItem in BrightAuthorUtils.GetPlaylistItemsFromFileDrop(null, "DynamicPlaylist", new DataObject(DataFormats.FileDrop, openFileDialog.FileNames), true))
            {
                dynamicPlaylist.AddPlaylistItem(playlistItem);
            }

            using (XmlTextWriter writer = new XmlTextWriter(saveFileDialog.FileName, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("dynamicPlaylist");
                dynamicPlaylist.WriteToXml(writer);
                writer.WriteEndElement();
            }

            DynamicPlaylistPublisher.GetInstance().UploadDynamicPlaylistToNetwork(dynamicPlaylist, File.GetLastWriteTime(saveFileDialog.FileName));
        }

        /// <summary>
        /// Opens a saved dynamic playlist and uploads it to the network.
        /// </summary>
        private void OpenDynamicPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!SignInToBNM()) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = DynamicPlaylistFilesFilter;
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            DynamicPlaylist dynamicPlaylist;
            using (XmlTextReader reader = new XmlTextReader(openFileDialog.FileName))
            {
                reader.MoveToContent();
                dynamicPlaylist = DynamicPlaylist.ReadXml(reader, null);
            }
            if (dynamicPlaylist == null) return;

            DynamicPlaylistPublisher.GetInstance().UploadDynamicPlaylistToNetwork(dynamicPlaylist, File.GetLastWriteTime(openFileDialog.FileName));
        }

        private void NewTaggedPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (SignInToBNM()) GetTaggedPlaylistEditor().btnNewTaggedPlaylist_Clicked();
        }

        private void OpenTaggedPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (SignInToBNM()) GetTaggedPlaylistEditor().btnOpenTaggedPlaylist_Clicked();
        }

        /// <summary>
        /// The tagged playlist editor is bound to this window's tagged playlist area on first use.
        /// </summary>
        private TaggedPlaylistEditor GetTaggedPlaylistEditor()
        {
            TaggedPlaylistEditor taggedPlaylistEditor = TaggedPlaylistEditor.GetInstance();
            if (taggedPlaylistEditor.TaggedPlaylist == null)
            {
                taggedPlaylistEditor.Initialize();
                taggedPlaylistEditor.Display();
            }
            return taggedPlaylistEditor;
        }
    }
}
