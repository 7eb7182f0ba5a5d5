/*
 * Publishes scheduled presentations into a local folder for simple file networking and writes that
 * setup's sync spec XML. A single lazily created SFNPublisher instance holds the publish state
 * inherited from LocalStoragePublisherUtils. PublishToSimpleFileNetworking fills that state,
 * creates the pool and feed folders, retrieves the presentations and then calls PublishToStorage.
 * WriteSFNSyncSpecFile overrides the base writer: it builds the meta section from UserPreferences
 * and the files section through the shared WriteSyncSpecFilesSection, writing to a temporary file
 * that is then moved over the final name. The browse handler only picks and remembers the target
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Xml;
using System.IO;

using System.Diagnostics;

namespace BrightAuthor
{
    /// <summary>
    /// Summary description for SFNPublisher.
    /// </summary>
    public class SFNPublisher : LocalStoragePublisherUtils
    {
        /// <summary>
        /// The one shared instance, created on demand by GetInstance.
        /// </summary>
        private static SFNPublisher _sfnPublisher;

        /// <summary>
        /// Creates the instance on the first call and returns the same object afterwards, and the
        /// private constructor leaves this as the only way to obtain one.
        /// </summary>
        public static SFNPublisher GetInstance()
        {
            if (_sfnPublisher == null)
            {
                _sfnPublisher = new SFNPublisher();
            }

            return _sfnPublisher;
        }

        private SFNPublisher()
        {
        }

        ////////////////////////////////                   
        //
        //
        // PUBLISH TO SIMPLE FILE NETWORKING
        //
        //
        ////////////////////////////////
        public void PublishToSimpleFileNetworking(PresentationScheduler presentationScheduler,
            List<ScheduledPresentation> scheduledPresentations, 
            string publishFolder,
            PublishFirmware.FirmwareUpdateType firmwareUpdateType,
            PublishFirmware raptorPublishFirmware,
            PublishFirmware cobraPublishFirmware,
            PublishFirmware pumaPublishFirmware,
            PublishFirmware paganiPublishFirmware,
            PublishFirmware panteraPublishFirmware,
            PublishFirmware impalaPublishFirmware,
            PublishFirmware malibuPublishFirmware,
            PublishFirmware pantherPublishFirmware,
            PublishFirmware cheetahPublishFirmware,
            PublishFirmware tigerPublishFirmware,
            PublishFirmware bobcatPublishFirmware,
            PublishFirmware lynxPublishFirmware,
            bool userClosesDialog)
        {
            // All publish state is set before any folder work, then folders are created,
            // presentations retrieved and storage published. Folder creation and retrieval return
            // early on failure, and because the instance is shared, this state replaces whatever
            // an earlier publish left.
            SimpleNetworkingEnabled = true;

            // The scheduler and list are kept on the instance as well as being passed on to
            // RetrievePresentations below.
            PublishPresentationScheduler = presentationScheduler;
            PublishScheduledPresentations = scheduledPresentations;

            // Neither USB update flag applies to this target, and firmware goes into the same
            // folder as the presentations.
            PublishToUSBUpdate = false;
            PublishUSBFWUpdate = false;
            PublishFolder = publishFolder;
            PublishFirmwareFolder = PublishFolder;

            // This target string is also saved to UserPreferences at the end, but only when
            // publishing gets that far.
            PublishTarget = "simpleNetworking";

            // Emptied so entries from an earlier run on this shared instance don't carry over.
            PublishFilesInSyncSpec.Clear();

            this.PublishUserClosesDialog = userClosesDialog;

            this.PublishFirmwareType = firmwareUpdateType;

            // All twelve firmware slots are reassigned under fixed keys on every call, so none
            // keeps a value from a previous publish.
            this.PublishFirmwareDict["RaptorPublishFirmware"] = raptorPublishFirmware;
            this.PublishFirmwareDict["CobraPublishFirmware"] = cobraPublishFirmware;
            this.PublishFirmwareDict["PumaPublishFirmware"] = pumaPublishFirmware;
            this.PublishFirmwareDict["PaganiPublishFirmware"] = paganiPublishFirmware;
            this.PublishFirmwareDict["PanteraPublishFirmware"] = panteraPublishFirmware;
            this.PublishFirmwareDict["ImpalaPublishFirmware"] = impalaPublishFirmware;

            this.PublishFirmwareDict["MalibuPublishFirmware"] = malibuPublishFirmware;
            this.PublishFirmwareDict["PantherPublishFirmware"] = pantherPublishFirmware;
            this.PublishFirmwareDict["CheetahPublishFirmware"] = cheetahPublishFirmware;
            this.PublishFirmwareDict["TigerPublishFirmware"] = tigerPublishFirmware;
            this.PublishFirmwareDict["BobcatPublishFirmware"] = bobcatPublishFirmware;
            this.PublishFirmwareDict["LynxPublishFirmware"] = lynxPublishFirmware;

            // Three subfolders of the publish folder, and CreateDirectory does nothing for one
            // that already exists, so republishing to the same folder works.
            string poolFolder = System.IO.Path.Combine(PublishFolder, "pool");
            string feedBlackListFolder = System.IO.Path.Combine(PublishFolder, "feed_cache");
            string feedPoolFolder = System.IO.Path.Combine(PublishFolder, "feedPool");

            try
            {
                Directory.CreateDirectory(poolFolder);
                Directory.CreateDirectory(feedBlackListFolder);
                Directory.CreateDirectory(feedPoolFolder);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorCreatingFolder"), poolFolder),
                    BrightAuthorUtils.GetLocalizedString("PublishError"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                System.Diagnostics.Trace.WriteLine("Error creating pool folder");
                System.Diagnostics.Trace.WriteLine("Exception is: " + e.ToString());
                // Returning here skips the temporary folder, the retrieval and the saved settings
                // below.
                return;
            }

            TmpFolder = BrightAuthorUtils.CreateTmpFolder();

            // Passed as null, so RetrievePresentations gets no dictionary from this caller.
            Dictionary<string, string> remoteMediaFileDictionary = null;
            // A false result ends the publish before PublishToStorage and leaves the remembered
            // folder and the PublishTarget preference unchanged.
            if (!RetrievePresentations(scheduledPresentations, remoteMediaFileDictionary, true))
            {
                return;
            }

            PublishToStorage();

            // Only after a full run is this folder remembered, and the browse handler below opens
            // at it next time.
            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsSFN, PublishFolder);

            UserPreferences.PublishTarget = PublishTarget;
        }

        // since for both simple and basic file networking the text being displayed in the dialog box and the
        // variables being set are all the same, we are folding the code for simple and Basic File Networking 
        // to use the shared functions

        public void btnBrowseForSimpleNetworkingTarget_Click(object sender, RoutedEventArgs e)
        {
            // The browser starts at the last remembered networking folder, and an empty result
            // leaves both the setting and the text box as they were.
            String folderPath = BrowseForStorageTarget("SelectNetworkingSetupFilesFolder", BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsSFN));

            if (folderPath != String.Empty)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsSFN, folderPath);
                MainWindow.txtBoxSimpleNetworkingTarget.Text = folderPath;
            }
        }

        /// <summary>
        /// Builds the document in the fixed order sync, meta (client then server), then the files
        /// section, and replaces the file named xmlFileName only after the whole document is
        /// written. The userName, password and enableBasicAuthentication values are copied verbatim
        /// into the server element.
        /// </summary>
        public override void WriteSFNSyncSpecFile(string publishFolder, string xmlFileName, string userName, string password, string enableBasicAuthentication)
        {
            // write out the sync spec in xml format

            XmlTextWriter xmlTextWriter = null;

            // write to temporary file
            string temporaryFileName = "new-sync.xml";
            // Writing to new-sync.xml first means an exception during writing leaves any existing
            // file under the final name untouched.
            string temporaryFilePath = System.IO.Path.Combine(publishFolder, temporaryFileName);

            try
            {
                xmlTextWriter = new XmlTextWriter(temporaryFilePath, System.Text.Encoding.UTF8);

                // use indenting for readability
                xmlTextWriter.Formatting = System.Xml.Formatting.Indented;

                xmlTextWriter.WriteStartDocument();

                // start sync spec
                xmlTextWriter.WriteStartElement("sync");
                xmlTextWriter.WriteAttributeString("version", "1.0");
                xmlTextWriter.WriteAttributeString("name", "Simple Networking");

                // write meta data section
                xmlTextWriter.WriteStartElement("meta");

                xmlTextWriter.WriteStartElement("client");
                // Booleans written with ToString come out as "True" or "False", while most flags
                // further down are written as "yes" or "no", so the form differs per element.
                xmlTextWriter.WriteElementString("limitStorageSpace", UserPreferences.LimitStorageSpace.ToString());
                // Limits are written only when limiting is on, and then as either five MB values
                // or five percentage values, never both.
                if (UserPreferences.LimitStorageSpace)
                {
                    xmlTextWriter.WriteElementString("spaceLimitedByAbsoluteSize", UserPreferences.SpaceLimitedByAbsoluteSize.ToString());
                    if (UserPreferences.SpaceLimitedByAbsoluteSize)
                    {
                        xmlTextWriter.WriteElementString("publishedDataSizeLimitMB", UserPreferences.PublishedDataSizeLimitMB.ToString());
                        xmlTextWriter.WriteElementString("dynamicDataSizeLimitMB", UserPreferences.DynamicDataSizeLimitMB.ToString());
                        xmlTextWriter.WriteElementString("htmlDataSizeLimitMB", UserPreferences.HTMLDataSizeLimitMB.ToString());
                        xmlTextWriter.WriteElementString("htmlLocalStorageSizeLimitMB", UserPreferences.HTMLLocalStorageSizeLimitMB.ToString());
                        xmlTextWriter.WriteElementString("htmlIndexedDBSizeLimitMB", UserPreferences.HTMLIndexedDBSizeLimitMB.ToString());
                    }
                    else
                    {
                        xmlTextWriter.WriteElementString("publishedDataSizeLimitPercentage", UserPreferences.PublishedDataSizeLimitPercentage.ToString());
                        xmlTextWriter.WriteElementString("dynamicDataSizeLimitPercentage", UserPreferences.DynamicDataSizeLimitPercentage.ToString());
                        xmlTextWriter.WriteElementString("htmlDataSizeLimitPercentage", UserPreferences.HTMLDataSizeLimitPercentage.ToString());
                        xmlTextWriter.WriteElementString("htmlLocalStorageSizeLimitPercentage", UserPreferences.HTMLLocalStorageSizeLimitPercentage.ToString());
                        xmlTextWriter.WriteElementString("htmlIndexedDBSizeLimitPercentage", UserPreferences.HTMLIndexedDBSizeLimitPercentage.ToString());
                    }
                }

                // base is the configured server URL, and next is always the fixed path
                // /current-sync.xml.
                xmlTextWriter.WriteElementString("base", UserPreferences.SimpleNetworkingURL);
                string currentSyncFileURL = "/current-sync.xml";
                xmlTextWriter.WriteElementString("next", currentSyncFileURL);
                // These elements hold fixed uppercase literal text, and only uploadlogs and
                // uploadsnapshots below take their handler text from preferences.
                xmlTextWriter.WriteElementString("event", "EVENT");
                xmlTextWriter.WriteElementString("error", "ERROR");
                xmlTextWriter.WriteElementString("deviceerror", "DEVICEERROR");
                xmlTextWriter.WriteElementString("uploadusage", "UPLOADUSAGE");
                xmlTextWriter.WriteElementString("getfile", "GETFILE");
                xmlTextWriter.WriteElementString("uploadlogs", UserPreferences.UploadLogFilesSimpleNetworkingHandler);
                xmlTextWriter.WriteElementString("uploadsnapshots", UserPreferences.RemoteSnapshotFilesSimpleNetworkingHandler);
                xmlTextWriter.WriteElementString("timeBetweenNetConnects", UserPreferences.NetworkingTimeBetweenNetConnects);

                // Range start and length are written only when downloads are restricted; otherwise
                // only "no" appears.
                if (UserPreferences.NetworkingContentDownloadsRestricted)
                {
                    xmlTextWriter.WriteElementString("contentDownloadsRestricted", "yes");
                    xmlTextWriter.WriteElementString("contentDownloadRangeStart", UserPreferences.NetworkingContentDownloadRangeStart);
                    xmlTextWriter.WriteElementString("contentDownloadRangeLength", UserPreferences.NetworkingContentDownloadRangeLength);
                }
                else
                {
                    xmlTextWriter.WriteElementString("contentDownloadsRestricted", "no");
                }

                // Each logging flag becomes "yes" or "no", but the upload time and the two
                // debugging flags use ToString text.
                xmlTextWriter.WriteElementString("playbackLoggingEnabled", UserPreferences.PlaybackLoggingEnabled ? "yes" : "no");
                xmlTextWriter.WriteElementString("eventLoggingEnabled", UserPreferences.EventLoggingEnabled ? "yes" : "no");
                xmlTextWriter.WriteElementString("diagnosticLoggingEnabled", UserPreferences.DiagnosticLoggingEnabled ? "yes" : "no");
                xmlTextWriter.WriteElementString("stateLoggingEnabled", UserPreferences.StateLoggingEnabled ? "yes" : "no");
                xmlTextWriter.WriteElementString("variableLoggingEnabled", UserPreferences.VariableLoggingEnabled ? "yes" : "no");
                xmlTextWriter.WriteElementString("uploadLogFilesAtBoot", UserPreferences.UploadLogFilesAtBoot ? "yes" : "no");
                xmlTextWriter.WriteElementString("uploadLogFilesAtSpecificTime", UserPreferences.UploadLogFilesAtSpecificTime ? "yes" : "no");
                xmlTextWriter.WriteElementString("uploadLogFilesTime", UserPreferences.UploadLogFilesTime.ToString());
                xmlTextWriter.WriteElementString("enableSerialDebugging", UserPreferences.EnableSerialDebugging.ToString());
                xmlTextWriter.WriteElementString("enableSystemLogDebugging", UserPreferences.EnableSystemLogDebugging.ToString());

                xmlTextWriter.WriteElementString("deviceScreenShotsEnabled", UserPreferences.EnableRemoteSnapshot ? "yes" : "no");
                if (UserPreferences.EnableRemoteSnapshot)
                {
                    // The interval text is multiplied by 60, e.g. "5" becomes 300, and the product
                    // is an int, so even 32767 gives 1966020 without overflow. Convert.ToInt16
                    // throws on non-numeric or out-of-range text, which jumps to the catch before
                    // the final file is replaced.
                    xmlTextWriter.WriteElementString("deviceScreenShotsInterval", (Convert.ToInt16(UserPreferences.RemoteSnapshotInterval) * 60).ToString());
                    xmlTextWriter.WriteElementString("deviceScreenShotsCountLimit", UserPreferences.RemoteSnapshotMaxImages);
                    xmlTextWriter.WriteElementString("deviceScreenShotsQuality", UserPreferences.RemoteSnapshotJpegQualityLevel);
                    xmlTextWriter.WriteElementString("deviceScreenShotsDisplayPortrait", UserPreferences.RemoteSnapshotDisplayPortrait.ToString());
                }

                // Closes client, and the server element follows inside meta.
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("server");
                // account and group are fixed literal text, unlike the user and password values
                // that follow.
                xmlTextWriter.WriteElementString("account", "ACCOUNT");
                xmlTextWriter.WriteElementString("user", userName);
                xmlTextWriter.WriteElementString("password", password);
                xmlTextWriter.WriteElementString("enableUnsafeAuthentication", enableBasicAuthentication);
                xmlTextWriter.WriteElementString("group", "GROUPNAME");
                xmlTextWriter.WriteEndElement();

                // Closes meta before the files section is appended.
                xmlTextWriter.WriteEndElement();

                // The inherited writer appends the files section while the sync element is still
                // open, so it ends up between meta and the closing sync tag.
                WriteSyncSpecFilesSection(xmlTextWriter, true);

                // end sync
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndDocument();

                // close and null out xmlTextWriter
                xmlTextWriter.Close();
                // Nulling the writer after Close keeps the catch block from closing it a second
                // time if Delete or Move throws.
                xmlTextWriter = null;

                // rename the temporary file to the final name
                string syncSpecFilePath = System.IO.Path.Combine(publishFolder, xmlFileName);
                // File.Move throws when the destination exists, so any earlier spec is deleted
                // first, and between these two calls no file exists under the final name.
                if (System.IO.File.Exists(syncSpecFilePath))
                {
                    System.IO.File.Delete(syncSpecFilePath);
                }
                System.IO.File.Move(temporaryFilePath, syncSpecFilePath);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in WriteSyncSpecFile (" + xmlFileName + ")");
                Trace.WriteLine(e.ToString());
                // On failure the temporary file can be left behind; only the writer is closed, and
                // the error is traced and shown to the user.
                if (xmlTextWriter != null)
                {
                    xmlTextWriter.Close();
                }
                // Shows the raw exception message under the localized publish error title.
                System.Windows.MessageBox.Show(e.Message,
                    BrightAuthorUtils.GetLocalizedString("PublishError"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
