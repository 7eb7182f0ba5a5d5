/*
 * Lets the user edit the tags of one library content item. The constructor hands the EditTags
 * control a set of callbacks. GetTagValue and GetTags read from the item's Content, GetAllTagSpecs
 * fetches tag names through BSNAPIInterface, OverwriteTags sends an edited set back through
 * BSNAPIInterface, and okButton closes the window. The dialog keeps only the Content, so every
 * callback works on that single item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LibraryItemEditDlg.xaml
    /// </summary>
    public partial class LibraryItemEditDlg : Window
    {
        /// <summary>
        /// Item whose tags are shown and written. It is set from the constructor argument before
        /// the callbacks are registered.
        /// </summary>
        BrightAuthor.CalveTor.Content _content;

        public LibraryItemEditDlg(BSNAPIContentData contentData)
        {
            _content = contentData.Content;

            InitializeComponent();
            
            Title = contentData.Name + " Tags";

            editTags.SetDelegates(
                                    new EditTags.LoadedHandler(LoadedHandler),
                                    new EditTags.GetTagValueHandler(GetTagValue),
                                    new EditTags.GetTagsHandler(GetTags),
                                    new EditTags.GetAllTagSpecsHandler(GetAllTagSpecs),
                                    new EditTags.OverwriteTagsHandler(OverwriteTags),
                                    new EditTags.OKButtonHandler(okButton)
                                 );
        }

        private void LoadedHandler()
        {
        }

        /// <summary>
        /// Maps fixed property names to the item's values, and any other name returns an empty
        /// string. Numbers and dates go through ToString, so dates use the current culture's
        /// format, and a FileSize of 2048 comes back as "2048".
        /// </summary>
        private String GetTagValue(String tagName)
        {
            switch (tagName)
            {
                case "ContentType":
                    {
                        return _content.MediaType.ToString();
                    }
                case "FileLastModifiedDate":
                    {
                        return _content.FileLastModifiedDate.ToString();
                    }
                case "FileName":
                    {
                        return _content.FileName;
                    }
                case "FileSize":
                    {
                        return _content.FileSize.ToString();
                    }
                case "UploadDate":
                    {
                        return _content.UploadDate.ToString();
                    }
                default:
                    {
                        return String.Empty;
                    }
            }
        }

        /// <summary>
        /// Returns the item's own dictionary, not a copy, so changes made through it show up in
        /// _content.Tags.
        /// </summary>
        private Dictionary<string, string> GetTags()
        {
            return _content.Tags;
        }

        private List<string> GetAllTagSpecs()
        {
            return BSNAPIInterface.GetAllContentTagNames();
        }

        /// <summary>
        /// Replaces the tags of this one item, wrapping its Id in a one-element array for the call.
        /// The wait cursor is cleared on both the normal and exception paths. A false result or an
        /// exception only shows a message, and the dialog stays open in both cases.
        /// </summary>
        private void OverwriteTags(Dictionary<string, string> tags)
        {
            int[] contentIDs = new int[1] { _content.Id };
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                bool success = BSNAPIInterface.OverwriteContentTags(contentIDs, tags);
                Mouse.OverrideCursor = null;
                if (!success)
                {
                    MessageBox.Show("Tag Update Failure", "Tag Update Failure", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("Tag Update Exception", "Tag Update Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                System.Diagnostics.Trace.WriteLine("Exception in OverwriteContentTags: " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the dialog with a true result; this method itself writes no tags.
        /// </summary>
        void okButton()
        {
            DialogResult = true;
        }
    }
}
