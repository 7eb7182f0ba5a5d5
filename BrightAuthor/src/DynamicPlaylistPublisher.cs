/*
 * Publishes a dynamic playlist to a network service, uploading its media files first. The calling
 * thread asks whether to replace a playlist of the same name, then starts a background worker and
 * shows a modal progress dialog. The worker makes three passes: it checks each distinct file
 * against the network, uploads the files that need sending, and then creates or updates the
 * playlist with the resulting content ids. Both threads share the ContinuePublish flag and the
 * fields set before the worker starts. The entry method returns only after the worker has ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;
using BrightAuthor.ALROVIKServices;
using System.Threading;

namespace BrightAuthor
{    
       /// <summary>
       /// A single shared instance built on NetworkPublisherUtils, whose progress dialog, flags and
       /// copy helpers it uses; because the instance is reused, the publish fields carry over
       /// between calls until they are reassigned.
       /// </summary>
       public class DynamicPlaylistPublisher : NetworkPublisherUtils
    {
        private DynamicPlaylist                                 _publishDynamicPlaylist; 
        /// <summary>
        /// The id of the same-named playlist already on the network; it is set only when one exists
        /// and is read by the worker only when _publishOverwrite is true.
        /// </summary>
        private int                                             _publishDynamicPlaylistId; 
        /// <summary>
        /// Makes the worker call UpdateDynamicPlaylist when true and CreateDynamicPlaylist3 when
        /// false.
        /// </summary>
        private bool                                            _publishOverwrite;

        public NetworkMgr                                       _networkMgr { get; set; }


        /// <summary>
        /// Maps file name to local path, so two files with the same name are uploaded once, from
        /// the first path seen.
        /// </summary>
        private Dictionary<string, string>                      _publishAllDynamicPlaylistFilesToCopy = new Dictionary<string, string>();
        
        
        private static DynamicPlaylistPublisher                 _dynamicPlaylistPublisher;

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static DynamicPlaylistPublisher GetInstance()
        {
            if (_dynamicPlaylistPublisher == null)
            {
                _dynamicPlaylistPublisher = new DynamicPlaylistPublisher();
            }

            return _dynamicPlaylistPublisher;
        }

        private DynamicPlaylistPublisher()
        {
            _networkMgr     = NetworkMgr.GetInstance();
        }

        /// <summary>
        /// If a playlist with this name exists, the user must answer Yes to overwrite; No or Cancel
        /// returns before anything is uploaded. Any exception from the lookup shows a connection
        /// error and also returns.
        /// </summary>
        public void UploadDynamicPlaylistToNetwork(DynamicPlaylist dynamicPlaylist, DateTime lastModifiedTime)
        { 
            try
            {
                ALROVIKServices.DynamicPlaylist existingPlaylist = _networkMgr.BNMService.GetExistingDynamicPlaylist(_networkMgr.BNMCredentials, dynamicPlaylist.Name);

                if (existingPlaylist != null)
                {     
                    // Stored before the prompt; if the user declines, the method returns before
                    // the worker can use it.
                    _publishDynamicPlaylistId = existingPlaylist.Id;

                    MessageBoxResult rsltMessageBox = 
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DynamicPlaylistOnNetwork"),
                                        BrightAuthorUtils.GetLocalizedString("Overwrite"), 
                                        MessageBoxButton.YesNoCancel, 
                                        MessageBoxImage.Question);

                    if (rsltMessageBox == MessageBoxResult.Cancel || rsltMessageBox == MessageBoxResult.No)
                        return;
                    
                    _publishOverwrite = true;
                }
                else
                {
                    _publishOverwrite = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UnableToConnectToALROVIK"),
                                "BrightAuthor",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                Trace.WriteLine("Exception in UploadDynamicPlaylistToNetwork");
                Trace.WriteLine("Exception is: " + ex.ToString());
                return;
            }
            // Assigned before the thread starts so the worker sees this playlist and a fresh
            // progress dialog with its counter reset.
            _publishDynamicPlaylist = dynamicPlaylist;
            PublishProgress         = new PublishProgress();

            PublishProgress.Owner   = MainWindow;
            ProgressCounter         = 0;
            ContinuePublish         = true;

            Thread uploadDynamicPlaylistThread = new Thread(UploadDynamicPlaylistToNetworkThread);
            // A background thread does not keep the process alive if the application exits.
            uploadDynamicPlaylistThread.IsBackground = true;

            uploadDynamicPlaylistThread.Start();

            // Closing or cancelling the dialog clears ContinuePublish; the worker checks that flag
            // between files and before creating or updating the playlist.
            if (PublishProgress.ShowDialog() != true)
            {
                ContinuePublish = false;
            }
            // Blocks until the worker returns, whether it finished, failed or stopped on cancel.
            uploadDynamicPlaylistThread.Join();
        }

        /// <summary>
        /// Any failure shows a message and returns, mostly after CloseDialog(false); only a full
        /// run calls SignalCompletion.
        /// </summary>
        private void UploadDynamicPlaylistToNetworkThread()
        {
            Boolean fileMixedContent = false;
            Trace.WriteLine("Enter UploadDynamicPlaylistToNetworkThread");

            List<int> contentIds = new List<int>();
            List<bool> sendFiles = new List<bool>();

            //Create the list of files that need to be uploaded to the server...
            List<PublishFile> publishFiles = new List<PublishFile>();
            bool encryptedContent = false;

            // the playlist's files go unencrypted; it supports audio when one of them is audio
            bool supportsAudio;
            _publishDynamicPlaylist.Publish(publishFiles, out supportsAudio);

            // Cleared so that entries from an earlier publish on this reused instance are not
            // uploaded again.
            _publishAllDynamicPlaylistFilesToCopy.Clear();

            // For example, a.jpg from C:\x and a.jpg from D:\y produce one entry, with the C:\x
            // path.
            for (int nIndex = 0; nIndex < publishFiles.Count; nIndex++)
            { 
                if (!_publishAllDynamicPlaylistFilesToCopy.ContainsKey(publishFiles[nIndex].FileName))
                { 
                     _publishAllDynamicPlaylistFilesToCopy.Add(publishFiles[nIndex].FileName, publishFiles[nIndex].FilePath);
                }
            }

            List<string> fileNamesList = new List<string>();
            List<string> filePathList = new List<string>();

            // Split into parallel arrays, so that index i names the same file in fileNames,
            // filePaths, contentIds and sendFiles.
            foreach (KeyValuePair<string,string> kvp in _publishAllDynamicPlaylistFilesToCopy)
            { 
                 fileNamesList.Add(kvp.Key);
                filePathList.Add(kvp.Value);
            }

            string[] fileNames = fileNamesList.ToArray();
            string[] filePaths = filePathList.ToArray();

            int numMediaFiles = fileNames.Length;
            // Progress counts distinct files, not playlist entries.
            ProgressNumFiles = numMediaFiles;
            InitializeProgress();

            
            // Keyed by local path; the final pass looks up each playlist entry's content id here.
            Dictionary<string, int> publishedFileIds = new Dictionary<string, int>();
            int contentId = -1;

            for (int fileIndex = 0; fileIndex < numMediaFiles; fileIndex++)
            {
                bool fileAlreadyOnNetwork = false;
                string filePath = filePaths[fileIndex];
                string fileName = fileNames[fileIndex];

                // Results come back through the ref arguments: the file's content id, whether it
                // is already on the network, and the mixed-content flag.
                CheckForFileOnNetwork(filePath, fileName, ref contentId, ref fileAlreadyOnNetwork, false, true, ref fileMixedContent);

                if (fileMixedContent)
                {
                    MessageBox.Show("Sorry - file names are the same, but encryptability is different.",
                        "BrightAuthor",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    CloseDialog(false);
                    return;
                }
                
                // Each file that already exists needs its own confirmation; refusing any one of
                // them stops the whole publish before any upload.
                if (fileAlreadyOnNetwork)
                {
                    if (MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("FileAlreadyExistsOnServer"), fileName),
                        BrightAuthorUtils.GetLocalizedString("Overwrite"),
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Question) != MessageBoxResult.OK) 
                    {
                        CloseDialog(false);
                        return; 
                    }
                }

                // Only a positive id is recorded, and the first id stored for a path is kept.
                if (contentId > 0 && !publishedFileIds.ContainsKey(filePath))
                    publishedFileIds.Add(filePath, contentId);

                contentIds.Add(contentId);
                // True here means the user agreed to overwrite, so the upload pass sends the file
                // again.
                sendFiles.Add(fileAlreadyOnNetwork);
            }
                        
            Trace.WriteLine("UploadDynamicPlaylistToNetworkThread : begin uploading media files");

            string publishFolderURL = "";
            List<int> publishedFileIdList = new List<int>();

            for (int fileIndex = 0; fileIndex < numMediaFiles; fileIndex++)
            { 
                 // Checked before each file, so cancelling the dialog skips the remaining uploads.
                 if (ContinuePublish)
                {
                    string filePath = filePaths[fileIndex];
                    PublishFileName = filePath;
                    UpdateProgress(true);
                    try
                    {
                        contentId = contentIds[fileIndex];
                        // Uploads when no id is known or the user chose to overwrite. For example,
                        // id -1 is uploaded, while id 42 with sendFiles false reuses 42 without
                        // copying.
                        if ((contentId < 0) || sendFiles[fileIndex])
                        {
                            // copy the content to the network (leave name unique...don't replace)
                            contentId = CopyFileToNetwork(filePath, fileNames[fileIndex], contentId, true /*throwException*/, false /* replaceFile */,
                                 GetContentTypeAsString(fileNames[fileIndex]));
                           
                            if (contentId == -99) //don't error if user clicks "Cancel" on Encryption dialog (-99)
                            {
                                return;
                            }

                            if (contentId < 0)
                            {
                                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ErrorCopyingFileUploadAgain"), filePath),
                                            BrightAuthorUtils.GetLocalizedString("PublishError"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
                                CloseDialog(false);
                                 return;
                            }

                            // Keeps the id from the check pass if one was already stored for this
                            // path.
                            if (!publishedFileIds.ContainsKey(filePath))
                                publishedFileIds.Add(filePath, contentId);
                        }
                        else
                        {
                            Trace.WriteLine("CopyFileToNetwork - " + fileNames[fileIndex] + " is already on the network - no copy performed.");
                        }
                        publishedFileIdList.Add(contentId); 
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ErrorCopyingFile"), filePath),
                                        BrightAuthorUtils.GetLocalizedString("PublishError"), 
                                        MessageBoxButton.OK, 
                                        MessageBoxImage.Hand);
                        Trace.WriteLine("Error copying file " + filePath + " to " + publishFolderURL);
                        Trace.WriteLine("Exception is: " + ex.ToString());
                    }
                }
            }

            Trace.WriteLine("UploadDynamicPlaylistToNetworkThread : media file uploads complete");

            // A cancel during the uploads leaves the files on the network but creates no playlist,
            // and SignalCompletion is not called.
            if (!ContinuePublish)
                return;

            // create or update the dynamic playlist on the network
            try
            {
                List<ALROVIKServices.DynamicPlaylistContent> dynamicPlaylistContentList = new List<ALROVIKServices.DynamicPlaylistContent>();
                // Walks the full publishFiles list, not the distinct set, so a file used twice
                // gets two entries with the same content id. The entry is paired with the playlist
                // item at the same index, which relies on Publish adding files in item order.
                for (int fileIndex = 0; fileIndex < publishFiles.Count; fileIndex++)
                {
                    string filePath = publishFiles[fileIndex].FilePath;
                    if (publishedFileIds.ContainsKey(filePath))
                    {
                        // Non-image items are sent with duration 0; for an image, a failed
                        // conversion is logged and also leaves 0.
                        int displayDuration = 0;

                        PlaylistItem playlistItem = _publishDynamicPlaylist.Items[fileIndex];

                        if (playlistItem is ImagePlaylistItem)
                        {
                            try
                            {
                                displayDuration = System.Convert.ToInt32((playlistItem as ImagePlaylistItem).SlideDelayInterval);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine("Error converting duration when creating dynamic playlist.");
                                Trace.WriteLine("Exception is: " + ex.ToString());
                            }
                        }

                        ALROVIKServices.DynamicPlaylistContent dynamicPlaylistContent = new ALROVIKServices.DynamicPlaylistContent
                        {
                            ContentId = publishedFileIds[filePath],
                            DisplayDuration = displayDuration
                        };

                        dynamicPlaylistContentList.Add(dynamicPlaylistContent);
                    }
                    else  //it should never happen that we can't find the File in the list of published files
                    { 
                        MessageBox.Show("Dynamic Playlist content Id not found",
                                        BrightAuthorUtils.GetLocalizedString("PublishError"), 
                                        MessageBoxButton.OK, 
                                        MessageBoxImage.Hand);
                        CloseDialog(false);
                        return;
                    }
                }

                ALROVIKServices.DynamicPlaylistContent[] dynamicPlaylistContentArray = dynamicPlaylistContentList.ToArray();

                // Replaces the existing playlist's content in place by its stored id; otherwise a
                // new playlist is created under the name.
                if (_publishOverwrite)
                {
                    if (!_networkMgr.BNMService.UpdateDynamicPlaylist(_networkMgr.BNMCredentials, _publishDynamicPlaylistId, _publishDynamicPlaylist.Name, dynamicPlaylistContentArray))
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCreatingMediaRSS"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        Trace.WriteLine("Error updating dynamic playlist");
                        Trace.WriteLine("_publishDynamicPlaylistId = " + _publishDynamicPlaylistId.ToString() +
                                        ", _publishDynamicPlaylist.Name = " + _publishDynamicPlaylist.Name +
                                        ", content count = " + dynamicPlaylistContentArray.Length.ToString());
                        CloseDialog(false);
                        return;
                    }
                }
                else
                {
                    // A null result is treated as failure; encryptedContent is never changed
                    // above, so these flags always take the same values.
                    if (_networkMgr.BNMService.CreateDynamicPlaylist3(_networkMgr.BNMCredentials, _publishDynamicPlaylist.Name, encryptedContent, supportsAudio, !encryptedContent,
                                                      dynamicPlaylistContentArray) == null)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCreatingMediaRSS"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        Trace.WriteLine("Error creating dynamic playlist");
                          Trace.WriteLine("_publishDynamicPlaylist.Name = " + _publishDynamicPlaylist.Name +
                                        ", content count = " + dynamicPlaylistContentArray.Length.ToString());
                        CloseDialog(false);
                        return;
                    }
                }
                Trace.WriteLine("UploadDynamicPlaylistToNetworkThread : finished - return to caller");
                // Reached only after every file has a content id and the service call has
                // succeeded.
                SignalCompletion();
            }


            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCreatingMediaRSS"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                Trace.WriteLine("Exception creating media rss file");
                Trace.WriteLine("Exception is: " + ex.ToString());
                CloseDialog(false);
                return;
            }
        }
    }
}
