/*
 * Turns a schedule of presentations into a folder that players read from local storage.
 * RetrievePresentations runs first: it reads the scheduled and linked presentations and fills
 * PublishSigns, PublishAllFilesToCopy, PublishAutoplayFilesToCopy and the three plugin lists.
 * PublishToStorage then runs PublishToStorageThread on a worker thread behind the modal progress
 * dialog. The worker copies each file into the pool under its SHA-1 hash, records it through
 * AddToLocalSyncSpecList, writes the root scripts and the firmware updates, and writes the sync
 * spec from PublishFilesInSyncSpec. The UI thread and the worker share the ContinuePublish flag,
 * which the worker checks between files to stop a cancelled publish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// What the publishers that lay content out for players share: gathering the files of the
    /// scheduled presentations, copying them into the hash-named pool, the firmware updates, the
    /// schedule, and the sync spec that lists the pool for the players.
    /// </summary>
    public class LocalStoragePublisherUtils : Publisher
    {
        protected PublishPasswordType PublishPasswordType { get; set; }
        protected string PublishPassphrase { get; set; }
        protected string PublishObfuscatedPassphrase { get; set; }
        /// <summary>
        /// The folder where PublishFirmwareFile writes each family's update, under the target name
        /// that family gives for PublishFirmwareType.
        /// </summary>
        protected string PublishFirmwareFolder { get; set; }
        /// <summary>
        /// When true, a successful publish ends with SignalCompletion and the user closes the
        /// dialog; otherwise the worker closes it with true.
        /// </summary>
        protected bool PublishUserClosesDialog { get; set; }

        /// <summary>
        /// Gathers into PublishAllFilesToCopy the presentation files of the scheduled presentations
        /// and of the presentations they link to, with their media, HTML sites and plugins.
        /// Files named in itemsToOmit are left out. Returns false after reporting a missing or
        /// unreadable presentation.
        /// </summary>
        protected bool RetrievePresentations(List<ScheduledPresentation> scheduledPresentations, Dictionary<string, string> itemsToOmit, bool checkFileCount)
        {
            // Every run starts from empty collections, so nothing from an earlier publish is
            // copied again. The autorun reset to empty makes PublishToStorageThread use the
            // template unless a sign sets one.
            PublishSigns.Clear();
            PublishAllFilesToCopy.Clear();
            PublishAutoplayFilesToCopy.Clear();
            PublishCustomAutorunFile = string.Empty;
            ScriptPluginFiles.Clear();
            VideoModePluginFiles.Clear();
            ParserPluginFiles.Clear();

            // Keyed by file name without folder, valued by full path. Two scheduled presentations
            // with the same file name in different folders keep only the first path met.
            Dictionary<string, string> presentationsToPublish = new Dictionary<string, string>();
            string presentationFilePath = string.Empty;
            try
            {
                foreach (ScheduledPresentation scheduledPresentation in scheduledPresentations)
                {
                    presentationFilePath = scheduledPresentation.PresentationToSchedule.FilePath;
                    string presentationName = Path.GetFileName(presentationFilePath);
                    // A presentation scheduled several times is read and linked only once.
                    if (presentationsToPublish.ContainsKey(presentationName))
                    {
                        continue;
                    }
                    if (!File.Exists(presentationFilePath))
                    {
                        // The missing path travels as the exception message, which the catch below
                        // puts into the FileNotFound text.
                        throw new ArgumentException(presentationFilePath);
                    }
                    presentationsToPublish.Add(presentationName, presentationFilePath);
                    // Presentations this one links to are added to the same dictionary; a false
                    // result ends the whole gathering with false.
                    if (!GetLinkedPresentations(presentationFilePath, presentationsToPublish, true))
                    {
                        return false;
                    }
                }
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught here; any other exception from the loop goes to
                // the caller.
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("FileNotFound"), e.Message),
                    BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Every gathered presentation, linked ones included, is read from disk. The first read
            // error is shown and returns false, leaving PublishSigns partly filled.
            foreach (KeyValuePair<string, string> kvp in presentationsToPublish)
            {
                PresentationOpenResult presentationOpenResult = new PresentationOpenResult
                {
                    PresentationOpenStatus = BrightAuthorUtils.PresentationOpenStatus.NoError,
                    PresentationOpenUserData = string.Empty
                };
                Sign sign = BrightAuthorUtils.ReadBSPFile(kvp.Value, ref presentationOpenResult);
                if (presentationOpenResult.PresentationOpenStatus != BrightAuthorUtils.PresentationOpenStatus.NoError)
                {
                    BrightAuthorUtils.DisplayReadError(presentationOpenResult, kvp.Value);
                    return false;
                }
                // PublishSigns uses the same keys as presentationsToPublish, which the loop below
                // relies on to find each sign's path.
                PublishSigns[kvp.Key] = sign;
            }

            // Asks before publishing an HTML site of very many files.
            if (checkFileCount && !VerifyHTMLSites(presentationsToPublish))
            {
                return false;
            }

            // Both lists are shared across all signs: each sign's Publish appends its media, HTML
            // sites and plugin paths to them.
            List<PublishFile> publishFiles = new List<PublishFile>();
            List<HTMLPublishSite> htmlSites = new List<HTMLPublishSite>();
            foreach (KeyValuePair<string, Sign> kvp in PublishSigns)
            {
                Sign sign = kvp.Value;
                // The presentation file goes into the list ahead of its media, so it is copied and
                // listed like any other file.
                publishFiles.Add(new PublishFile { FileName = kvp.Key, FileNameWithoutSuffix = kvp.Key, FilePath = presentationsToPublish[kvp.Key], FileIsLocal = true });
                sign.Publish(publishFiles, htmlSites, ScriptPluginFiles, VideoModePluginFiles, ParserPluginFiles);

                // When several signs name a custom autorun, the one enumerated last wins.
                if (!string.IsNullOrEmpty(sign.CustomAutorun))
                {
                    PublishCustomAutorunFile = sign.CustomAutorun;
                }
            }

            // Only local files are copied. A name already gathered keeps its first path: if two
            // signs each use "logo.png" from different folders, only the first one's file is
            // published.
            foreach (PublishFile publishFile in publishFiles)
            {
                // itemsToOmit may be null and is matched by file name only, not by path.
                if (!publishFile.FileIsLocal || (itemsToOmit != null && itemsToOmit.ContainsKey(publishFile.FileName)))
                {
                    continue;
                }
                if (!PublishAllFilesToCopy.ContainsKey(publishFile.FileName))
                {
                    PublishAllFilesToCopy.Add(publishFile.FileName, new SimpleFileToPublish
                    {
                        FilePath = publishFile.FilePath,
                        ForceContentTypeOther = publishFile.ForceContentTypeOther
                    });
                }
            }

            // Each HTML site's files are gathered by GetHTMLContent; the first failure ends with
            // false.
            foreach (HTMLPublishSite htmlSite in htmlSites)
            {
                if (!GetHTMLContent(htmlSite, false))
                {
                    return false;
                }
            }

            // Plugins are keyed by file name without folder. A later plugin with the same name
            // replaces the earlier path.
            foreach (List<string> pluginFiles in new[] { ScriptPluginFiles, VideoModePluginFiles, ParserPluginFiles })
            {
                foreach (string pluginFile in pluginFiles)
                {
                    PublishAutoplayFilesToCopy[Path.GetFileName(pluginFile)] = pluginFile;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies everything gathered into the publish folder on a worker thread while the
        /// progress dialog shows; the dialog's cancel stops the copy after the current file.
        /// </summary>
        protected void PublishToStorage()
        {
            // ContinuePublish is the flag shared with the worker. Setting it true here keeps a
            // cancel from an earlier publish from stopping this one.
            ContinuePublish = true;
            // A background thread does not keep the process alive if the application exits while
            // copying.
            Thread publishThread = new Thread(PublishToStorageThread);
            publishThread.IsBackground = true;

            // the dialog exists before the thread can report to it or close it
            PublishProgress = new PublishProgress();
            PublishProgress.Owner = MainWindow;
            publishThread.Start();
            // ShowDialog blocks here until the worker closes the dialog. Any result other than
            // true stops the worker between files and cuts off the copy in progress.
            if (PublishProgress.ShowDialog() != true)
            {
                ContinuePublish = false;
                XCopy.CancelCopy();
            }

            // Waits for the worker to finish, so the caller goes on only after the publish folder
            // is complete or the copy has stopped.
            publishThread.Join();
        }

        private void PublishToStorageThread()
        {
            string poolFolder = Path.Combine(PublishFolder, "pool");

            // The resources file and autoplugins script are generated in TmpFolder; they reach the
            // pool and the card root through the copy steps below.
            string resourcesPath = UserPreferences.PublishResources(TmpFolder);
            string autoPluginsPath = PublishAutoPluginScript(TmpFolder);
            string scheduleFilePath = Path.Combine(TmpFolder, "autoschedule.xml");
            // PublishScheduledPresentations takes precedence when set; otherwise every
            // presentation of the scheduler is used.
            List<ScheduledPresentation> scheduledPresentations = PublishScheduledPresentations ?? PublishPresentationScheduler.AllScheduledPresentations;
            // A schedule that cannot be written ends the publish before any file is copied.
            if (!PublishPresentationScheduler.WriteAutoscheduleFile("LocalStorageGroup", scheduledPresentations, scheduleFilePath))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCreatingAutoschedule"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                CloseDialog(false);
                return;
            }

            string autorunPath = PublishCustomAutorunFile;
            // An empty value, as left by RetrievePresentations when no sign has a custom autorun,
            // selects autoxml.brs from the program's templates folder.
            if (autorunPath == string.Empty)
            {
                autorunPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "autoxml.brs");
            }

            // name in the sync spec -> the file and its group; a firmware-only update copies none.
            List<KeyValuePair<string, FileToPublish>> files = new List<KeyValuePair<string, FileToPublish>>(PublishAllFilesToCopy);
            // Emptying the list means no pool copies and no sync spec entries; only the firmware
            // loop below writes files.
            if (PublishUSBFWUpdate)
            {
                files.Clear();
            }
            else
            {
                // The autorun and autoplugins go in group "script"; the other extras get a null
                // group, which AddToLocalSyncSpecList turns into no group.
                files.Add(new KeyValuePair<string, FileToPublish>("autorun.brs", new SimpleFileToPublish { FilePath = autorunPath, GroupName = "script" }));
                foreach (KeyValuePair<string, string> kvp in PublishAutoplayFilesToCopy)
                {
                    files.Add(new KeyValuePair<string, FileToPublish>(kvp.Key, new SimpleFileToPublish { FilePath = kvp.Value }));
                }
                files.Add(new KeyValuePair<string, FileToPublish>("resources.txt", new SimpleFileToPublish { FilePath = resourcesPath }));
                files.Add(new KeyValuePair<string, FileToPublish>("autoplugins.brs", new SimpleFileToPublish { FilePath = autoPluginsPath, GroupName = "script" }));
                files.Add(new KeyValuePair<string, FileToPublish>("autoschedule.xml", new SimpleFileToPublish { FilePath = scheduleFilePath }));
            }

            // The count includes the extras. For example, 10 gathered files and 2 plugins give 10
            // + 1 + 2 + 3 = 16.
            ProgressNumFiles = files.Count;
            InitializeProgress();

            foreach (KeyValuePair<string, FileToPublish> kvp in files)
            {
                // Cancel is checked before each file, so a cancelled publish stops between files.
                if (!ContinuePublish)
                {
                    CloseDialog(false);
                    return;
                }

                string filePath = kvp.Value.FilePath;
                PublishFileName = filePath;
                UpdateProgress(true);
                try
                {
                    // The hash comes from the source content; the pool file is "sha1-" plus that
                    // hash, under the subfolder GetPoolFilePath gives.
                    string sha1 = BrightAuthorUtils.GetSHA1Hash(filePath);
                    string poolFilePath = Path.Combine(poolFolder, GetPoolFilePath(poolFolder, sha1, true), "sha1-" + sha1);
                    // Pool files are named by their content, so a file already there is the same file.
                    if (!File.Exists(poolFilePath))
                    {
                        XCopy.CopyFile(filePath, poolFilePath, UpdateXCopyProgress);
                    }
                    // Recorded under its sync spec name, not its pool name, even when the copy was
                    // skipped, so every file appears in the spec.
                    AddToLocalSyncSpecList(kvp.Key, filePath, sha1, kvp.Value.GroupName);
                }
                catch (Exception e)
                {
                    // After a cancel ContinuePublish is false, so no message is shown, but the
                    // failure is still traced and the dialog closed.
                    if (ContinuePublish)
                    {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorCopyingFileCancelPublish"), filePath),
                            BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    Trace.WriteLine("Error copying file " + filePath + " to " + poolFolder);
                    Trace.WriteLine("Exception is: " + e.ToString());
                    CloseDialog(false);
                    return;
                }
            }

            try
            {
                // The player starts from the autorun at the root of the card, beside the scripts it
                // includes.
                if (!SimpleNetworkingEnabled && !PublishUSBFWUpdate)
                {
                    // Overwrite is on, so copies from an earlier publish to the same folder are
                    // replaced.
                    File.Copy(autorunPath, Path.Combine(PublishFolder, "autorun.brs"), true);
                    File.Copy(autoPluginsPath, Path.Combine(PublishFolder, "autoplugins.brs"), true);
                    foreach (KeyValuePair<string, string> kvp in PublishAutoplayFilesToCopy)
                    {
                        File.Copy(kvp.Value, Path.Combine(PublishFolder, kvp.Key), true);
                    }
                }

                // Cancel is checked between firmware families. This loop also runs for
                // firmware-only updates.
                foreach (KeyValuePair<string, PublishFirmware> kvp in PublishFirmwareDict)
                {
                    if (!ContinuePublish)
                    {
                        break;
                    }
                    PublishFirmwareFile(kvp.Value);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PublishError"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error publishing the autorun or firmware to " + PublishFolder);
                Trace.WriteLine("Exception is: " + e.ToString());
                CloseDialog(false);
                return;
            }

            bool syncSpecWritten = true;
            if (SimpleNetworkingEnabled)
            {
                // The SFN spec writer reports nothing back, so success is judged only by whether
                // current-sync.xml exists afterwards.
                WriteSFNSyncSpecFile(PublishFolder, "current-sync.xml", UserPreferences.SFNUserName, UserPreferences.SFNPassword, UserPreferences.SFNEnableBasicAuthentication);
                syncSpecWritten = File.Exists(Path.Combine(PublishFolder, "current-sync.xml"));
            }
            else if (!PublishUSBFWUpdate)
            {
                // The card's autorun plays each file from the pool file its link names.
                syncSpecWritten = WriteLocalSyncSpec(PublishFolder, "local-sync.xml", true, true, true);
            }

            // Closing with false after a failed spec write; with PublishUSBFWUpdate and no simple
            // networking, syncSpecWritten stays true.
            if (!syncSpecWritten)
            {
                CloseDialog(false);
            }
            else if (PublishUserClosesDialog)
            {
                SignalCompletion();
            }
            else
            {
                CloseDialog(true);
            }
        }

        /// <summary>
        /// Puts one family's firmware update into the firmware folder under the name the player
        /// looks for: a chosen file is copied, a cloud release is downloaded.
        /// </summary>
        private void PublishFirmwareFile(PublishFirmware publishFirmware)
        {
            // A null entry in PublishFirmwareDict writes nothing.
            if (publishFirmware == null)
            {
                return;
            }

            string targetPath = Path.Combine(PublishFirmwareFolder, publishFirmware.GetFirmwareUpdateTargetFileName(PublishFirmwareType));
            string url = null;
            // "specific" copies a chosen local file with progress; the three release sources
            // download from their URL; any other value writes nothing.
            switch (publishFirmware.FirmwareUpdateSource)
            {
                case "specific":
                    PublishFileName = publishFirmware.FirmwareUpdateSourceFilePath;
                    UpdateProgress(false);
                    XCopy.CopyFile(publishFirmware.FirmwareUpdateSourceFilePath, targetPath, UpdateXCopyProgress);
                    return;
                case "production":
                    url = publishFirmware.ProductionReleaseURL;
                    break;
                case "beta":
                    url = publishFirmware.BetaReleaseURL;
                    break;
                case "compatible":
                    url = publishFirmware.CompatibleReleaseURL;
                    break;
                default:
                    return;
            }

            PublishFileName = url;
            UpdateProgress(false);
            HTTPGet httpGet = new HTTPGet();
            // The download goes straight to the target path in the firmware folder.
            httpGet.RequestToFile(url, targetPath);
        }

        /// <summary>
        /// Records a file for the sync spec, by group and then by the name the player knows it by.
        /// </summary>
        protected void AddToLocalSyncSpecList(string fileName, string filePath, string sha1, string groupName)
        {
            // A null group is stored as empty, which WriteSyncSpecFilesSection takes as having no
            // group element.
            if (groupName == null)
            {
                groupName = string.Empty;
            }

            Dictionary<string, FenmeTecDownloadItem> groupFiles;
            if (!PublishFilesInSyncSpec.TryGetValue(groupName, out groupFiles))
            {
                groupFiles = new Dictionary<string, FenmeTecDownloadItem>();
                PublishFilesInSyncSpec.Add(groupName, groupFiles);
            }

            // The same name in the same group replaces the earlier entry; the same name in another
            // group adds a second one. The size is read from the source file now.
            groupFiles[fileName] = new FenmeTecDownloadItem
            {
                FileName = fileName,
                FilePath = filePath,
                FileSize = new FileInfo(filePath).Length,
                HashValue = sha1,
                GroupName = groupName
            };
        }

        /// <summary>
        /// Writes the sync spec a player reads from local storage. writePassword adds the content
        /// update password as chosen; writeToTemporaryFile writes under another name first so no
        /// half-written spec is left under the final name; writeLinks names each file's pool file.
        /// Returns false after reporting an error.
        /// </summary>
        protected bool WriteLocalSyncSpec(string publishFolder, string xmlFileName, bool writePassword, bool writeToTemporaryFile, bool writeLinks = false)
        {
            string syncSpecFilePath = Path.Combine(publishFolder, xmlFileName);
            // With writeToTemporaryFile, "local-sync.xml" is first written as "tmp-local-sync.xml"
            // in the same folder.
            string filePath = writeToTemporaryFile ? Path.Combine(publishFolder, "tmp-" + xmlFileName) : syncSpecFilePath;
            XmlTextWriter writer = null;

            try
            {
                writer = new XmlTextWriter(filePath, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("sync");
                writer.WriteAttributeString("version", "1.0");
                writer.WriteAttributeString("name", "Local Storage");

                writer.WriteStartElement("meta");
                writer.WriteStartElement("client");
                // With writePassword false, or KeepPassword, the element is left out.
                if (writePassword && PublishPasswordType != PublishPasswordType.KeepPassword)
                {
                    writer.WriteElementString("contentUpdatePassword",
                        PublishPasswordType == PublishPasswordType.SetPassword ? PublishObfuscatedPassphrase : string.Empty);
                }
                // Closes client, then meta.
                writer.WriteEndElement();
                writer.WriteEndElement();

                WriteSyncSpecFilesSection(writer, writeLinks);

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
                // Cleared after Close so the catch does not close the writer a second time.
                writer = null;

                if (writeToTemporaryFile)
                {
                    // File.Move throws when the destination exists, so the previous spec is
                    // deleted first.
                    if (File.Exists(syncSpecFilePath))
                    {
                        File.Delete(syncSpecFilePath);
                    }
                    File.Move(filePath, syncSpecFilePath);
                }
                return true;
            }
            catch (Exception e)
            {
                // A failure can leave the temporary file behind; the final spec is untouched if
                // the failure came before the delete.
                if (writer != null)
                {
                    writer.Close();
                }
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PublishError") + ": " + syncSpecFilePath,
                    BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in WriteLocalSyncSpec (" + xmlFileName + ")");
                Trace.WriteLine(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// The files section of a sync spec: each file's name, hash, size and group, and with
        /// writeLinks its place in the pool, relative to the spec, for players that download it.
        /// </summary>
        protected void WriteSyncSpecFilesSection(XmlTextWriter writer, bool writeLinks)
        {
            // Files are listed group by group, in dictionary order.
            writer.WriteStartElement("files");
            foreach (KeyValuePair<string, Dictionary<string, FenmeTecDownloadItem>> group in PublishFilesInSyncSpec)
            {
                foreach (FenmeTecDownloadItem item in group.Value.Values)
                {
                    writer.WriteStartElement("download");
                    writer.WriteElementString("name", item.FileName);
                    writer.WriteStartElement("hash");
                    writer.WriteAttributeString("method", "sha1");
                    writer.WriteString(item.HashValue);
                    writer.WriteEndElement();
                    writer.WriteElementString("size", item.FileSize.ToString());
                    if (writeLinks)
                    {
                        // The link is relative to the spec in the publish folder and built from
                        // the same hash as the pool file copied earlier, ending in "sha1-" plus
                        // the hash.
                        writer.WriteElementString("link", "pool/" + GetPoolFilePath(string.Empty, item.HashValue, false) + "sha1-" + item.HashValue);
                    }
                    // The empty group that AddToLocalSyncSpecList uses for no group writes no
                    // group element.
                    if (item.GroupName != string.Empty)
                    {
                        writer.WriteElementString("group", item.GroupName);
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the sync spec of simple file networking; only the SFN publisher has one.
        /// </summary>
        public virtual void WriteSFNSyncSpecFile(string publishFolder, string xmlFileName, string userName, string password, string enableBasicAuthentication)
        {
        }

        /// <summary>
        /// Asks for a folder, starting at initialDirectory; returns string.Empty when cancelled.
        /// </summary>
        protected string BrowseForStorageTarget(string descriptionKey, string initialDirectory)
        {
            // The using block disposes the dialog; the selected path is returned only on OK,
            // otherwise string.Empty.
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.Description = BrightAuthorUtils.GetLocalizedString(descriptionKey);
                dlg.SelectedPath = initialDirectory;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return dlg.SelectedPath;
                }
            }
            return string.Empty;
        }
    }
}
