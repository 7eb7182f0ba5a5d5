/*
 * Copies a presentation, or a video wall presentation, into a target folder on a background thread
 * while the caller's thread shows a modal progress dialog. Each entry method resets the progress
 * state inherited from Publisher, fills the shared _publishFiles and _publishHtmlSites lists,
 * starts ExportPresentationThread and joins it once the dialog closes. The thread first copies
 * every listed file flat into PublishFolder, then writes each HTML site into its own subfolder. It
 * closes the dialog with success through SignalCompletion, or with failure through
 * CloseDialog(false) when a folder or site step fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;
using System.ServiceModel;
using BrightAuthor.ALROVIKServices;
using System.Threading;

namespace BrightAuthor
{
    public class ExportPresentationPublisher : Publisher
    {
        /// <summary>
        /// Filled by whichever entry method runs and then read by the copy thread; each entry
        /// method clears it first, because the singleton keeps the list between exports.
        /// </summary>
        public List<PublishFile> _publishFiles
        {
            get;
            set;
        }

        private static ExportPresentationPublisher      _exportPresentationPublisher;

        /// <summary>
        /// The instance is created on the first call and reused afterwards, so its lists and
        /// inherited progress fields carry over from one export to the next.
        /// </summary>
        public static ExportPresentationPublisher GetInstance()
        {
            if (_exportPresentationPublisher == null)
            {
                _exportPresentationPublisher = new ExportPresentationPublisher();
            }

            return _exportPresentationPublisher;
        }

        private ExportPresentationPublisher()
        {
            _publishFiles = new List<PublishFile>();
        }   


        /// <summary>
        /// Sign.Publish adds sites here, and the copy thread reads them only after all media files.
        /// ExportVideoWallPresentation clears it but adds nothing, so no site folders are written
        /// for a video wall.
        /// </summary>
        List<HTMLPublishSite>                       _publishHtmlSites = new List<HTMLPublishSite>();
                             

        /// <summary>
        /// Works out the presentation's dependencies, builds the file list from every sign, then
        /// runs the copy thread. If the dependency calculation or the HTML site check fails, it
        /// returns before any dialog is shown.
        /// </summary>
        public void ExportPresentation(string targetFolder, string presentationName)
        { 
            PublishProgress = new PublishProgress();

            PublishProgress.Owner = MainWindow;
            ProgressCounter = 0;
            ContinuePublish = true;
            // The copy thread combines this folder with each file name and site name to get the
            // destination paths.
            PublishFolder = targetFolder;
            PublishToUSBUpdate = false;
            PublishUSBFWUpdate = false;

            // Cleared so that only what the dependency calculation below adds is walked by the
            // sign loop.
            PublishSigns.Clear();
            PublishPresentationDependencyList.Clear();           

            // Maps each presentation name to its local file path; the sign loop looks up each
            // PublishSigns key here.
            Dictionary<string, string> publishPresentationFilesToCopy = new Dictionary<string, string>();
            
            try
            {
                if (!CalculatePresentationUploadDependencies(presentationName, publishPresentationFilesToCopy))
                    return;
            }
            catch (ArgumentException e)
            {
                // a linked presentation that isn't there
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("FileNotFound"), e.Message),
                    BrightAuthorUtils.GetLocalizedString("ExportError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
                       

            if (!VerifyHTMLSites(publishPresentationFilesToCopy))
                return;
                       
            // Cleared only after both checks pass, so an aborted export returns before touching
            // the lists.
            _publishFiles.Clear();
            _publishHtmlSites.Clear();

            // Sign.Publish appends to these three lists, and their entries are added to
            // _publishFiles once every sign has been handled.
            ScriptPluginFiles.Clear();
            VideoModePluginFiles.Clear();
            ParserPluginFiles.Clear();

            // Each sign contributes its presentation file, its published content and any custom
            // autorun to one shared _publishFiles list.
            foreach (KeyValuePair<string, Sign> kvp in PublishSigns)
            {
                // When a sign's name has no local path in the map, the whole method returns
                // without a message or a thread, even if earlier signs were already added to the
                // list.
                Sign publishSign = kvp.Value;
   
                //get the name of the local presentation
                if (!publishPresentationFilesToCopy.ContainsKey(kvp.Key))
                    return;
                
                string localPresentationPath = publishPresentationFilesToCopy[kvp.Key];

                //Add the presentation
                _publishFiles.Add(new PublishFile
                {
                    FileIsLocal = true,
                    FileName = kvp.Key,
                    FileNameWithoutSuffix = kvp.Key,
                    FilePath = localPresentationPath
                });
                               
                //Add all content, playlists and autorun in public folder
                publishSign.Publish(_publishFiles, _publishHtmlSites, ScriptPluginFiles, VideoModePluginFiles, ParserPluginFiles);

                // Only the exact empty string is skipped; a null CustomAutorun would still pass
                // this test.
                if (publishSign.CustomAutorun != string.Empty)
                {
                    // The custom autorun is copied under its own file name, into the same flat
                    // folder as the media.
                    _publishFiles.Add(new PublishFile
                    {
                        FileName = Path.GetFileName(publishSign.CustomAutorun),
                        FileNameWithoutSuffix = Path.GetFileName(publishSign.CustomAutorun),
                        FilePath = publishSign.CustomAutorun,
                        FileIsLocal = true
                    });
                }
            }
            // the plug-ins the presentations name, their feeds' parser scripts among them
            foreach (List<string> pluginFiles in new[] { ScriptPluginFiles, VideoModePluginFiles, ParserPluginFiles })
            {
                foreach (string pluginFile in pluginFiles)
                {
                    // Each path is added as it is, with no duplicate check, so it lands in
                    // PublishFolder under its file name.
                    _publishFiles.Add(new PublishFile { FileName = Path.GetFileName(pluginFile), FileNameWithoutSuffix = Path.GetFileName(pluginFile), FilePath = pluginFile, FileIsLocal = true });
                }
            }

            // The thread starts before ShowDialog, so it can update progress while the modal
            // dialog blocks this method.
            Thread exportPresentationThread = new Thread(ExportPresentationThread);
            exportPresentationThread.IsBackground = true;

            exportPresentationThread.Start();

            // Cancelling stops the copy in progress and clears ContinuePublish, so later files are
            // skipped; Join waits until the thread has stopped.
            if (PublishProgress.ShowDialog() != true)
            {
                XCopy.CancelCopy();
                ContinuePublish = false;
            }
            exportPresentationThread.Join();
        }

        /// <summary>
        /// Exports the wall configuration (.bwc) and the wall file (.bvw) followed by every
        /// playlist item's media, using the same copy thread as ExportPresentation.
        /// </summary>
        public void ExportVideoWallPresentation(string targetFolder, VideoWallPresentation videoWallPresentation, string filePath)
        {
            PublishProgress = new PublishProgress();

            PublishProgress.Owner   = MainWindow;
            ProgressCounter         = 0;
            ContinuePublish         = true;
            PublishFolder = targetFolder;
            PublishToUSBUpdate = false;
            PublishUSBFWUpdate = false;

            // PublishSigns and the plug-in lists are left as they are here, because the copy
            // thread reads only _publishFiles and _publishHtmlSites.
            _publishFiles.Clear();
            _publishHtmlSites.Clear();

            //Add the configuration file
            PublishFile file = new PublishFile
            {
                FileName                = videoWallPresentation.VideoWallConfigurationName + ".bwc",
                FileNameWithoutSuffix   = videoWallPresentation.VideoWallConfigurationName + ".bwc",
                FilePath                = videoWallPresentation.VideoWallConfigurationFilePath,
                FileIsLocal             = true
            };
            // The configuration comes first and is copied under its name plus ".bwc"; for example,
            // a configuration named Lobby becomes Lobby.bwc in the target folder.
            _publishFiles.Add(file);

            //Add the video wall
            PublishFile wallFile = new PublishFile
            {
                FileName                = videoWallPresentation.Name + ".bvw",
                FileNameWithoutSuffix   = videoWallPresentation.Name + ".bvw",
                FilePath                = filePath,
                FileIsLocal             = true
            };
            _publishFiles.Add(wallFile);

            //add all files from playlists
            foreach (VideoWallScreen screen in videoWallPresentation.Screens)
            {
                foreach (PlaylistItem playlistItem in screen.Items)
                {
                    // Each item appends its own files; this loop does no de-duplication, so media
                    // that appears more than once is written again to the same destination.
                    playlistItem.Publish(_publishFiles);
                }
            }

            Thread exportPresentationThread = new Thread(ExportPresentationThread);
            exportPresentationThread.IsBackground = true;

            exportPresentationThread.Start();

            // Cancelling works the same way as in ExportPresentation: the current copy stops, the
            // remaining files are skipped, and Join waits for the thread to end.
            if (PublishProgress.ShowDialog() != true)
            {
                XCopy.CancelCopy();
                ContinuePublish = false;
            }
            exportPresentationThread.Join();
        }

        /// <summary>
        /// Files copy flat into PublishFolder under their FileName, so two files with the same name
        /// overwrite each other; a failed file is reported and skipped.
        /// </summary>
        private void ExportPresentationThread()
        {
            // Only media files are counted, so the progress total does not include the HTML site
            // files copied later.
            int numFiles = _publishFiles.Count;
            ProgressNumFiles = numFiles;
            InitializeProgress();

            foreach (PublishFile publishFile in _publishFiles)
            {
                if (ContinuePublish)
                {
                    string filePath = publishFile.FilePath;
                    PublishFileName = filePath;
                    // The progress step and the shown name change before the copy starts, so the
                    // dialog names the file currently being copied.
                    UpdateProgress(true);

                    // For example, with PublishFolder E:\export and FileName clip.mp4, the file
                    // goes to E:\export\clip.mp4.
                    string destinationPath = Path.Combine(PublishFolder, publishFile.FileName);
                
                    try
                    {
                        // UpdateXCopyProgress is passed as a callback so that progress inside a
                        // single large file can be reported.
                        XCopy.CopyFile(filePath, destinationPath, UpdateXCopyProgress);
                    }
                    catch (Exception ex)
                    {
                        // The error is shown and the loop goes on to the next file, so one failed
                        // copy does not end the export.
                        DisplayFileExportError(filePath, destinationPath, ex); 
                    }
                }
            }

            // HTML sites are exported only after all media, each into a subfolder named after the
            // site.
            if (ContinuePublish)
            {
                foreach (HTMLPublishSite htmlSite in _publishHtmlSites)
                {
                    if (ContinuePublish)
                    {
                        string siteName = htmlSite.SiteName;

                        // The site name becomes a folder name directly under PublishFolder.
                        string targetSiteFolder = Path.Combine(PublishFolder, siteName);
                    
                        string siteFolderTmp = String.Empty;

                        try
                        {
                            // siteFolderTmp is set before CreateDirectory so the error message
                            // names the folder that failed.
                            siteFolderTmp = targetSiteFolder;
                            Directory.CreateDirectory(targetSiteFolder);
                        }
                        catch (Exception ex)
                        {
                            // A site folder that cannot be created ends the thread with
                            // CloseDialog(false), so SignalCompletion is not called.
                            DisplayDirectoryCreateError(siteFolderTmp, ex);
                            CloseDialog(false);
                            return;
                        }
                        // PublishAllFilesToCopy is cleared for each site so it holds only that
                        // site's files once GetHTMLContent returns.
                        PublishAllFilesToCopy.Clear();

                        // GetHTMLContent fills PublishAllFilesToCopy for this site; when it
                        // returns false, the export ends as a failure.
                        if (!GetHTMLContent(htmlSite, false))
                        {
                            CloseDialog(false);
                            return;
                        }
                                    
                        foreach (KeyValuePair<string, FileToPublish> kvp in PublishAllFilesToCopy)
                        {
                            if (ContinuePublish)
                            {
                                FileToPublish fileToPublish = kvp.Value;

                                // Only HtmlFileToPublish entries are copied; any other kind of
                                // entry in the map is skipped.
                                if (fileToPublish is HtmlFileToPublish)
                                {
                                    HtmlFileToPublish htmlFileToPublish = fileToPublish as HtmlFileToPublish;

                                    string localFilePath = htmlFileToPublish.FilePath;

                                    string relativeUrl = htmlFileToPublish.RelativeUrl;

                                    // For example, a site folder E:\export\site1 with RelativeUrl
                                    // css/main.css gives E:\export\site1\css/main.css.
                                    string absoluteFilePath = Path.Combine(targetSiteFolder, relativeUrl);

                                    //create all directories needed
                                    List<string> directoriesToCreate = new List<string>();
                                    // For example, if E:\export\site1 exists but css\img does not,
                                    // the list ends up holding css and then css\img, in that
                                    // order.
                                    string directoryName = Path.GetDirectoryName(absoluteFilePath);
                                    // Goes up from the file's folder to the nearest one that
                                    // exists, inserting at the front so parent folders are created
                                    // before their children.
                                    while (!Directory.Exists(directoryName))
                                    {
                                        directoriesToCreate.Insert(0, directoryName);
                                        directoryName = Path.GetDirectoryName(directoryName);
                                    }

                                    foreach (string directoryToCreate in directoriesToCreate)
                                    {
                                        try
                                        {
                                            Directory.CreateDirectory(directoryToCreate);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any folder that fails ends the whole export as a
                                            // failure, unlike a failed file copy, which is only
                                            // reported.
                                            DisplayDirectoryCreateError(directoryToCreate, ex);
                                            CloseDialog(false);
                                            return;
                                        }
                                    }

                                    try
                                    {
                                        // Unlike the media loop, a site file goes to its relative
                                        // path inside the site folder rather than flat into
                                        // PublishFolder.
                                        XCopy.CopyFile(localFilePath, absoluteFilePath, UpdateXCopyProgress);   
                                    }
                                    catch (Exception ex)
                                    {
                                        DisplayFileExportError(localFilePath, absoluteFilePath, ex); 
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached after per-file copy errors and after a cancel as well; only the folder and
            // site failures above return before it.
            SignalCompletion();
        }

        /// <summary>
        /// Shows a localized message naming the source file and writes both paths and the exception
        /// to the trace.
        /// </summary>
        private void DisplayFileExportError(string sourceFilePath, string destinationFilePath, Exception ex)
        {
            // a copy the user cancelled is no error
            if (ex is OperationCanceledException) return;
            MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ErrorExportingFile"), sourceFilePath),
                                            BrightAuthorUtils.GetLocalizedString("ExportError"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
                        Trace.WriteLine("Error exporting file " + sourceFilePath + " to " + destinationFilePath);
                        Trace.WriteLine("Exception is: " + ex.ToString());

        }

        /// <summary>
        /// Shows a localized message naming the folder that could not be created and writes the
        /// exception to the trace; it is public static, so it needs no instance.
        /// </summary>
        public static void DisplayDirectoryCreateError(string directoryName, Exception ex)
        {
            MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ErrorCreatingFolder"), directoryName),
                                            BrightAuthorUtils.GetLocalizedString("ExportError"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
            Trace.WriteLine("Error creating directory " + directoryName);
            Trace.WriteLine("Exception is: " + ex.ToString());

        }
    }
}
