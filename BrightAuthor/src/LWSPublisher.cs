/*
 * Publishes presentations, support files and optional firmware to one or more players through each
 * player's local web server on port 8080. PublishToLocalWebServer stores its inputs in inherited
 * publish state and gathers the presentation files. It then starts PublishToLWSThread on a
 * background thread while the calling thread blocks in the modal PublishProgress dialog;
 * cancelling the dialog clears ContinuePublish, which the thread polls. The thread builds one list
 * of FileSpec entries (name, path, SHA1, size) through AddFileToLWSPublishList, which also feeds
 * the local sync spec, and writes that list to filesToPublish.xml. For each player it posts that
 * list to PrepareForTransfer, matches the files the player asks for back to the list by hash,
 * uploads them into the player's pool under "sha1-" names, and uploads new-local-sync.xml last.
 */
using FWControls;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Xml;
using System.Text;
using System.Net;
using System.Web;
using System.Collections.Specialized;
using static BrightAuthor.FirmwarePublisher;

namespace BrightAuthor
{
    /// <summary>
    /// Keeps per-publish state in inherited LocalStoragePublisherUtils fields, and each
    /// PublishToLocalWebServer call overwrites them. That call does not return until its worker
    /// thread has joined, so one caller's publishes run one after another.
    /// </summary>
    public class LWSPublisher : LocalStoragePublisherUtils
    {
        /// <summary>
        /// The one cached instance; with the constructor private, GetInstance is the only way to
        /// obtain it.
        /// </summary>
        private static LWSPublisher _lwsPublisher;
        /// <summary>
        /// Creates the instance on first use and returns the same object on every later call.
        /// </summary>
        public static LWSPublisher GetInstance()
        {
            if (_lwsPublisher == null)
            {
                _lwsPublisher = new LWSPublisher();
            }
            return _lwsPublisher;
        }

        private List<LocalFenmeTec> _publishLBSList = new List<LocalFenmeTec>();
        private string _publishLWSURL = string.Empty; // Example - http://10.64.131.20:8080/

        private LWSPublisher()
        {
        }

        /// <summary>
        /// Adds one family's firmware file to the transfer list under the name from
        /// GetFirmwareUpdateTargetFileName(PublishFirmwareType), in group "script". "specific" uses
        /// the stored local path. "production", "beta" and "compatible" first download from the
        /// matching release URL. Any other source value adds nothing and returns true. A false
        /// result comes only from AddFileToLWSPublishList, which has already shown an error and
        /// closed the dialog.
        /// </summary>
        private bool PublishFirmwareFileForLWS(PublishFirmware publishFirmware, List<FileSpec> filesToTransferViaLWS)
        {
            bool ok = true;
            string filePath = string.Empty;
            string fileName = string.Empty;

            // No download is done here; the file at FirmwareUpdateSourceFilePath is hashed and
            // published as it is.
            if (publishFirmware.FirmwareUpdateSource == "specific")
            {
                filePath = publishFirmware.FirmwareUpdateSourceFilePath;

                // Use the Fenmetec Firmware name as the file name for personal zip files
                fileName = publishFirmware.GetFirmwareUpdateTargetFileName(PublishFirmwareType);
                ok = AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, "script");
            }
            else if ((publishFirmware.FirmwareUpdateSource == "production") || (publishFirmware.FirmwareUpdateSource == "beta") || (publishFirmware.FirmwareUpdateSource == "compatible"))
            {
                // See if the firmware update is already downloaded
                string firmware_url = string.Empty;
                // Picks the release URL for the source: production, beta, or compatible for the
                // remaining case.
                if (publishFirmware.FirmwareUpdateSource == "production")
                {
                    firmware_url = publishFirmware.ProductionReleaseURL;
                }
                else if (publishFirmware.FirmwareUpdateSource == "beta")
                {
                    firmware_url = publishFirmware.BetaReleaseURL;
                }
                else
                {
                    firmware_url = publishFirmware.CompatibleReleaseURL;
                }

                // Create temp folder to store the firmware download
                TmpFolder = BrightAuthorUtils.CreateTmpFolder();

                // Download the firmware file from the firmware url into the tmp  folder
                string download_path = Path.Combine(TmpFolder, publishFirmware.GetFirmwareUpdateTargetFileName(PublishFirmwareType));
                HTTPGet httpGet = new HTTPGet();
                // If no file is at download_path afterwards, FileInfo.Length throws in
                // AddFileToLWSPublishList, which then reports the error and returns false.
                httpGet.RequestToFile(firmware_url, download_path);

                // Add file to local sync
                filePath = download_path;

                // Use the Fenmetec Firmware name as the file name for downloaded zip files
                fileName = publishFirmware.GetFirmwareUpdateTargetFileName(PublishFirmwareType);
                ok = AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, "script");
            }

            return (ok);
        }

        /// <summary>
        /// Runs the whole publish from the calling thread. It takes one PublishFirmware per device
        /// family and stores each under a fixed key that the family switch in PublishToLWSThread
        /// looks up. It returns early, without showing any dialog, when RetrievePresentations
        /// fails. Otherwise it returns only after the publish thread has finished, and then saves
        /// PublishTarget to the user preferences.
        /// </summary>
        public void PublishToLocalWebServer(PresentationScheduler presentationScheduler,
                                            List<ScheduledPresentation> scheduledPresentations,
                                            List<LocalFenmeTec> lbsToPublish,
                                            string obfuscatedPassphrase,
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
            // Initialize
            SimpleNetworkingEnabled = false;
            // PublishScheduledPresentations may be null; the autoschedule step then falls back to
            // PublishPresentationScheduler.AllScheduledPresentations.
            PublishPresentationScheduler = presentationScheduler;
            PublishScheduledPresentations = scheduledPresentations;
            PublishToUSBUpdate = false;
            PublishUSBFWUpdate = false;
            // Saved to UserPreferences.PublishTarget once the publish thread has joined.
            PublishTarget = "lws";
            PublishObfuscatedPassphrase = obfuscatedPassphrase;
            // Emptied so this publish's sync spec starts with no entries from an earlier run on
            // the same instance.
            PublishFilesInSyncSpec.Clear();
            PublishUserClosesDialog = userClosesDialog;

            _publishLBSList = lbsToPublish;

            TmpFolder = BrightAuthorUtils.CreateTmpFolder();


            // Firmware update
            PublishFirmwareType = firmwareUpdateType;
            // These key strings must match the ones used in the family switch in
            // PublishToLWSThread, which indexes PublishFirmwareDict directly with them.
            PublishFirmwareDict["RaptorPublishFirmware"] = raptorPublishFirmware;
            PublishFirmwareDict["CobraPublishFirmware"] = cobraPublishFirmware;
            PublishFirmwareDict["PumaPublishFirmware"] = pumaPublishFirmware;
            PublishFirmwareDict["PaganiPublishFirmware"] = paganiPublishFirmware;
            PublishFirmwareDict["PanteraPublishFirmware"] = panteraPublishFirmware;
            PublishFirmwareDict["ImpalaPublishFirmware"] = impalaPublishFirmware;
            PublishFirmwareDict["MalibuPublishFirmware"] = malibuPublishFirmware;
            PublishFirmwareDict["PantherPublishFirmware"] = pantherPublishFirmware;
            PublishFirmwareDict["CheetahPublishFirmware"] = cheetahPublishFirmware;
            PublishFirmwareDict["TigerPublishFirmware"] = tigerPublishFirmware;
            PublishFirmwareDict["BobcatPublishFirmware"] = bobcatPublishFirmware;
            PublishFirmwareDict["LynxPublishFirmware"] = lynxPublishFirmware;

            // Determine destination path
            string destinationPath = Path.Combine(TmpFolder, "local-sync.xml");
            PublishFolder = TmpFolder;

            // itemsToOmit is a list of files to omit from publish.  This is used primarily for file updates, when we want to
            // include only the changed files in the sync spec and the file publish.  When null, no files are omitted.
            Dictionary<string, string> itemsToOmit = null;

            // Retrieve the files for the presentations
            if (!RetrievePresentations(scheduledPresentations, itemsToOmit, false))
                return;

            // The progress dialog is made first, so the thread's close or completion reaches it.
            PublishProgress = new PublishProgress();
            // Owning the dialog by MainWindow keeps it above the main window while it is shown
            // modally.
            PublishProgress.Owner = MainWindow;

            // Launch a thread to perform the publish operation.
            ContinuePublish = true;
            // ContinuePublish is set true just before the thread starts, so a false value left
            // over from a cancelled earlier publish cannot stop this one.
            Thread publishThread = new Thread(new ThreadStart(PublishToLWSThread));
            // As a background thread it does not keep the process alive if the application exits
            // during a publish.
            publishThread.IsBackground = true;
            // From here the thread and the dialog run concurrently. The thread ends the dialog
            // through CloseDialog or SignalCompletion.
            publishThread.Start();

            // Display a dialog to show the progress of the publish operation
            bool? returnValue = PublishProgress.ShowDialog();

            // If the progress dialog returns something other than true, then halt the publish thread.
            if (returnValue != true)
                ContinuePublish = false;

            // Wait for the publish thread to complete.
            publishThread.Join();

            // Save the Publish Target
            UserPreferences.PublishTarget = PublishTarget;
        }

        /// <summary>
        /// Reads the file's length, computes its SHA1, then appends a FileSpec to the transfer list
        /// and an entry to the local sync spec under groupName. A file that cannot be read
        /// (missing, no access) shows a localized error, calls CloseDialog(false) and returns
        /// false. Every caller therefore returns at once on false rather than closing the dialog
        /// again.
        /// </summary>
        private bool AddFileToLWSPublishList(List<FileSpec> filesToTransferViaLWS, string fileName, string filePath, string groupName)
        {
            // Determine the file size
            long fileSize = 0;
            try
            {
                // FileInfo.Length throws FileNotFoundException for a missing file, which is the
                // common way to reach the catch below.
                FileInfo f = new FileInfo(filePath);
                fileSize = f.Length;
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorReadingFile"), filePath), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error reading file " + filePath);
                Trace.WriteLine("Exception is: " + e.ToString());
                CloseDialog(false);
                return false;
            }

            // The hash is the key for everything later. It names the pool file "sha1-<hash>" on
            // the player and is how FindOfferedFile matches the player's requests back to local
            // paths.
            string sha1 = BrightAuthorUtils.GetSHA1Hash(filePath);

            // Add the file to list of files to transfer via LWS
            filesToTransferViaLWS.Add(new FileSpec() { FileName = fileName, FileToPublish = new SimpleFileToPublish() { FilePath = filePath }, HashValue = sha1, FileSize = fileSize });

            // Add the file to the LWS local sync spec.
            AddToLocalSyncSpecList(fileName, filePath, sha1, groupName);
            return true;
        }

        /// <summary>
        /// Worker body of the publish. It generates the support files, collects every file to
        /// offer, writes the sync spec and the file list, then repeats the
        /// negotiate/upload/sync-spec steps for each player. Each failure path shows or leaves an
        /// error, calls CloseDialog(false) and returns, which also skips any remaining players. On
        /// success it ends with SignalCompletion or CloseDialog(true), depending on
        /// PublishUserClosesDialog.
        /// </summary>
        private void PublishToLWSThread()
        {
            // Get the HTML for the local server UI
            string appDataFolder = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "www", "FenmeTecApplicationServer");
            // A relative Uri's ToString returns the text as given, so indexPath ends in
            // "index.html".
            Uri indexURL = new Uri("index.html", UriKind.Relative);
            string indexPath = Path.Combine(appDataFolder, indexURL.ToString());
            BSParameterValue queryStringValue = new BSParameterValue();
            queryStringValue.SetValue(string.Empty);
            LocalHTMLSite localHTMLSite = new LocalHTMLSite();
            localHTMLSite.Name = "FenmeTecApplicationServer";
            localHTMLSite.FilePath = indexPath;
            localHTMLSite.QueryString = queryStringValue;

            HTMLPublishSite h = new HTMLPublishSite();
            h.SiteName = localHTMLSite.Name;
            h.FilePath = localHTMLSite.FilePath;
            // Failure here aborts before any support file is generated or any player is contacted.
            if (!GetHTMLContent(h, false))
            {
                CloseDialog(false);
                return;
            }

            // Create the resources.txt.
            string resourcesPath = UserPreferences.PublishResources(PublishFolder);

            // Create the autoplugins.brs file.
            string autoPluginsPath = PublishAutoPluginScript(PublishFolder);

            // Create the autoschedule.xml file.
            string scheduleFilePath = Path.Combine(PublishFolder, "autoschedule.xml");
            // The schedule covers the presentations published (all the scheduled ones unless given)
            // under the "LocalStorageGroup" group name.
            if (!PublishPresentationScheduler.WriteAutoscheduleFile("LocalStorageGroup", PublishScheduledPresentations ?? PublishPresentationScheduler.AllScheduledPresentations, scheduleFilePath))
            {
                // Reached when WriteAutoscheduleFile returns false; nothing has been sent to a
                // player yet.
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCreatingAutoschedule"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                CloseDialog(false);
                return;
            }

            // Progress is set up only after every file-generation step has succeeded.
            InitializeProgress();

            string filePath = "";
            string fileName = "";
            List<FileSpec> filesToTransferViaLWS = new List<FileSpec>();

            // Add files to the Local Sync Spec
            foreach (KeyValuePair<string, FileToPublish> kvp in PublishAllFilesToCopy)
            {
                FileToPublish fileToPublish = kvp.Value;
                filePath = fileToPublish.FilePath;
                fileName = kvp.Key;

                if (!AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, fileToPublish.GroupName))
                {
                    CloseDialog(false);
                    return;
                }
            }

            // Firmware update
            foreach (KeyValuePair<string, PublishFirmware> kvp in PublishFirmwareDict)
            {
                // Each family's firmware is handled in dictionary order. ContinuePublish is
                // checked after every entry, so a cancel from the dialog stops before the next
                // download.
                PublishFirmwareFileForLWS(kvp.Value, filesToTransferViaLWS);
                if (!ContinuePublish)
                {
                    CloseDialog(false);
                    return;
                }
            }

            // Add the custom autorun.  It provided as a setting or derived from the template directory.
            if (PublishCustomAutorunFile != string.Empty)
            {
                // Whichever file is chosen, it is published under the fixed name "autorun.brs" in
                // group "script".
                filePath = PublishCustomAutorunFile;
            }
            else
            {
                // Without a custom file, the template at templates/autoxml.brs under the base
                // directory becomes the autorun.
                Uri autoxmlURL = new Uri("templates/autoxml.brs", UriKind.Relative);
                filePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, autoxmlURL.ToString());
            }
            fileName = "autorun.brs";
            if (!AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, "script"))
            {
                CloseDialog(false);
                return;
            }

            // Add the autoplay files (e.g. brightscript)
            foreach (KeyValuePair<string, string> kvp in PublishAutoplayFilesToCopy)
            {
                fileName = kvp.Key;
                filePath = kvp.Value;
                // Autoplay files go in with an empty group name. The key is the published name and
                // the value is the local path.
                if (!AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, string.Empty))
                {
                    CloseDialog(false);
                    return;
                }
            }

            // Add the resources and playlist file to the lists
            Dictionary<string, string> resourceAndPlaylistFiles = new Dictionary<string, string>();
            resourceAndPlaylistFiles.Add("resources.txt", resourcesPath);
            resourceAndPlaylistFiles.Add("autoplugins.brs", autoPluginsPath);
            resourceAndPlaylistFiles.Add("autoschedule.xml", scheduleFilePath);

            foreach (KeyValuePair<string, string> kvp in resourceAndPlaylistFiles)
            {
                string kvpGroupName = string.Empty;
                // The test is on the local path. For example, autoPluginsPath ends in ".brs" and
                // gets "script", while resources.txt and autoschedule.xml keep the empty group.
                if (kvp.Value.EndsWith(".brs"))
                {
                    kvpGroupName = "script";
                }

                // Add resource and playlist files to the Local Sync Spec with empty group name so that the files aren't are purged from the pool.
                if (!AddFileToLWSPublishList(filesToTransferViaLWS, kvp.Key, kvp.Value, kvpGroupName))
                {
                    CloseDialog(false);
                    return;
                }
            }

            // Add the device web page file
            Uri uri = new Uri("templates/deviceWebPage.html", UriKind.Relative);
            // Template pages are published under fixed names that begin with an underscore.
            filePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            fileName = "_deviceWebPage.html";
            if (!AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, string.Empty))
            {
                CloseDialog(false);
                return;
            }
            // Add the device id web page file
            uri = new Uri("templates/deviceIdWebPage.html", UriKind.Relative);
            filePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            fileName = "_deviceIdWebPage.html";
            if (!AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, string.Empty))
            {
                CloseDialog(false);
                return;
            }

            // Add feature min revs
            uri = new Uri("templates/featureMinRevs.xml", UriKind.Relative);
            filePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            fileName = "featureMinRevs.xml";
            if (!AddFileToLWSPublishList(filesToTransferViaLWS, fileName, filePath, string.Empty))
            {
                CloseDialog(false);
                return;
            }

            // Add the FenmeTec Application Server files to the local publish list
            try
            {
                // The try covers both GetBASFileSpecs and each add. An exception from either shows
                // a generic publish error and aborts. A false from the add has already shown its
                // own error.
                List<BASFileSpec> fileSpecs = GetBASFileSpecs();
                foreach (BASFileSpec fileSpec in fileSpecs)
                {
                    string baseFilePath = fileSpec.FilePath;
                    string baseFileName = fileSpec.FileName;
                    // These files share the group "fenmeTecApplicationServer" in the sync spec.
                    if (!AddFileToLWSPublishList(filesToTransferViaLWS, baseFileName, baseFilePath, "fenmeTecApplicationServer"))
                    {
                        CloseDialog(false);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PublishError"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error publishing application web server files using Local Networking");
                Trace.WriteLine("Exception is: " + e.ToString());
                CloseDialog(false);
                return;
            }

            // Add Norvivex Products if needed
            if (NorvivexMgr.NorvivexProductsExist)
            {
                // Added only when NorvivexMgr reports that products exist; the file at its path is
                // published as NorvivexProducts.xml.
                string rootProductPath = NorvivexMgr.NorvivexProductsPath;
                if (!AddFileToLWSPublishList(filesToTransferViaLWS, "NorvivexProducts.xml", rootProductPath, string.Empty))
                {
                    CloseDialog(false);
                    return;
                }
            }

            // Write and upload the Local Sync Spec file.
            if (!WriteLocalSyncSpec(PublishFolder, "new-local-sync.xml", false, false))
            {
                CloseDialog(false);
                return;
            }

            // Helper function to write list of files to transfer via LWS
            WriteListOfFilesForLWS("filesToPublish.xml", filesToTransferViaLWS);

            // Send filesToPublish list to the FenmeTec to retrieve file list.
            string watchFilePath = Path.Combine(PublishFolder, "filesToPublish.xml");

            // Each player gets its own limits request, negotiation, uploads and sync-spec upload.
            // A failure that returns ends the whole thread, so players later in the list are not
            // published.
            foreach (LocalFenmeTec lbs in _publishLBSList)
            {
                string responseBodyString = "";

                // This per-player base URL must be set before any upload, because
                // UploadFileToFenmeTec reads the field rather than taking the player as a URL.
                _publishLWSURL = "http://" + lbs.IPAddress + ":8080/";

                // Build the storage limits query string
                string limitsQueryString = string.Empty;
                // bool.ToString gives "True" or "False". With limits off, the string is just
                // "?limitStorageSpace=False". With them on, the eleven size and percentage
                // parameters follow, for example "&PublishedDataSizeLimitMB=" plus the
                // preference's value.
                limitsQueryString = limitsQueryString + "?limitStorageSpace=" + UserPreferences.LimitStorageSpace.ToString();
                if (UserPreferences.LimitStorageSpace)
                {
                    limitsQueryString = limitsQueryString + "&SpaceLimitedByAbsoluteSize=" + UserPreferences.SpaceLimitedByAbsoluteSize.ToString();
                    limitsQueryString = limitsQueryString + "&PublishedDataSizeLimitMB=" + UserPreferences.PublishedDataSizeLimitMB.ToString();
                    limitsQueryString = limitsQueryString + "&DynamicDataSizeLimitMB=" + UserPreferences.DynamicDataSizeLimitMB.ToString();
                    limitsQueryString = limitsQueryString + "&HTMLDataSizeLimitMB=" + UserPreferences.HTMLDataSizeLimitMB.ToString();
                    limitsQueryString = limitsQueryString + "&HTMLLocalStorageSizeLimitMB=" + UserPreferences.HTMLLocalStorageSizeLimitMB.ToString();
                    limitsQueryString = limitsQueryString + "&HTMLIndexedDBSizeLimitMB=" + UserPreferences.HTMLIndexedDBSizeLimitMB.ToString();
                    limitsQueryString = limitsQueryString + "&PublishedDataSizeLimitPercentage=" + UserPreferences.PublishedDataSizeLimitPercentage.ToString();
                    limitsQueryString = limitsQueryString + "&DynamicDataSizeLimitPercentage=" + UserPreferences.DynamicDataSizeLimitPercentage.ToString();
                    limitsQueryString = limitsQueryString + "&HTMLDataSizeLimitPercentage=" + UserPreferences.HTMLDataSizeLimitPercentage.ToString();
                    limitsQueryString = limitsQueryString + "&HTMLLocalStorageSizeLimitPercentage=" + UserPreferences.HTMLLocalStorageSizeLimitPercentage.ToString();
                    limitsQueryString = limitsQueryString + "&HTMLIndexedDBSizeLimitPercentage=" + UserPreferences.HTMLIndexedDBSizeLimitPercentage.ToString();
                }

                // Send the storage limits to the FenmeTec if its autorun supports them
                try
                {
                    // Players whose CalculateAutorunVersion result is below 395297 are not sent
                    // the limits. The publish aborts for them only when the user asked for storage
                    // limits; otherwise it continues without sending any.
                    if (BrightAuthorUtils.CalculateAutorunVersion(lbs.AutorunVersion) < 395297)
                    {
                        if (UserPreferences.LimitStorageSpace)
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LWSCantLimitLocalStorage"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                            CloseDialog(false);
                            return;
                        }
                    }
                    else
                    {
                        HTTPGet httpGet = new HTTPGet();
                        string limitsURL = "http://" + lbs.IPAddress + ":8080/SpecifyCardSizeLimits" + limitsQueryString;
                        // Timeout and credentials are set before Request. Any status other than
                        // 200 aborts the publish.
                        httpGet.Timeout = 10000;
                        httpGet.SetUsernamePassword(lbs.UserName, lbs.Password);
                        httpGet.Request(limitsURL);
                        if (httpGet.StatusCode != 200)
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCommunicatingFenmeTec"), BrightAuthorUtils.GetLocalizedString("CommunicationError"), MessageBoxButton.OK, MessageBoxImage.Error);
                            Trace.WriteLine("Error communicating with the FenmeTec - SpecifyCardSizeLimits");
                            Trace.WriteLine("Status code = " + httpGet.StatusCode.ToString());
                            CloseDialog(false);
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Also reached when CalculateAutorunVersion or the request throws.
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCommunicatingFenmeTec"), BrightAuthorUtils.GetLocalizedString("CommunicationError"), MessageBoxButton.OK, MessageBoxImage.Error);
                    Trace.WriteLine("Error communicating with the FenmeTec");
                    Trace.WriteLine("Exception is: " + e.ToString());
                    CloseDialog(false);
                    return;
                }

                try
                {
                    NameValueCollection nvc = new NameValueCollection();
                    // The player replies with XML giving its family, model and firmware, plus the
                    // files it still needs; GetFilesToCopy parses that reply below.
                    responseBodyString = HTTPPost.HttpUploadFile(_publishLWSURL + "PrepareForTransfer", watchFilePath, "filesToPublish.xml", nvc, lbs.UserName, lbs.Password, this);
                }
                catch (Exception e)
                {
                    // The check is on the exception's full text. Containing "413" gives the
                    // storage-full message without tracing; anything else gives the communication
                    // error and traces the exception.
                    if (e.ToString().Contains("413"))
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InsufficientStorageSpace"), BrightAuthorUtils.GetLocalizedString("StorageFull"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCommunicatingFenmeTec"), BrightAuthorUtils.GetLocalizedString("CommunicationError"), MessageBoxButton.OK, MessageBoxImage.Error);
                        Trace.WriteLine("Error communicating with the FenmeTec");
                        Trace.WriteLine("Exception is: " + e.ToString());

                    }
                    CloseDialog(false);
                    return;
                }

                // Process the response
                string family = string.Empty;
                string model = string.Empty;
                string fwVersion = string.Empty;
                int fwVersionNumber = -1;
                List<FileSpec> newLWSfilesToCopy;
                try
                {
                    // Throws on a reply that is not well-formed XML, or whose FWVersionNumber or
                    // fileSize text is not a number. The catch treats either case as a
                    // communication error.
                    newLWSfilesToCopy = GetFilesToCopy(responseBodyString, out family, out model, out fwVersion, out fwVersionNumber);
                }
                catch (Exception e)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCommunicatingFenmeTec"), BrightAuthorUtils.GetLocalizedString("CommunicationError"), MessageBoxButton.OK, MessageBoxImage.Error);
                    Trace.WriteLine("Error reading the FenmeTec reply to PrepareForTransfer");
                    Trace.WriteLine("Exception is: " + e.ToString());
                    CloseDialog(false);
                    return;
                }

                // Debug check - make sure the firmware rev number of the unit is not below the rev number of the firmware update. If so, don't update the unit.
                string firmwareUpdateVersion = string.Empty;
                string compatibleFirmwareUpdateVersion = string.Empty;
                // The version check runs only when the reply carried a Family, an FWVersion and an
                // FWVersionNumber above zero. Without them the upload goes ahead unchecked.
                if ((family != string.Empty) && (fwVersion != string.Empty) && (fwVersionNumber > 0))
                {
                    string unitName = NetworkMgr.GetUnitName(lbs.UnitName, lbs.Label, lbs.UnitNamingMethod);
                    // The family name is lower-cased before matching. Each case loads that
                    // family's cloud compatible release version and the version of the firmware
                    // update being published from its PublishFirmwareDict entry. An unrecognized
                    // family aborts and names the unit and its model.
                    switch (family.ToLower())
                    {
                        case "raptor":
                            firmwareUpdateVersion = FirmwarePublisherInfo.RaptorCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["RaptorPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "cobra":
                            firmwareUpdateVersion = FirmwarePublisherInfo.CobraCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["CobraPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "pagani":
                            firmwareUpdateVersion = FirmwarePublisherInfo.PaganiCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["PaganiPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "pantera":
                            firmwareUpdateVersion = FirmwarePublisherInfo.PanteraCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["PanteraPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "impala":
                            firmwareUpdateVersion = FirmwarePublisherInfo.ImpalaCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["ImpalaPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "malibu":
                            firmwareUpdateVersion = FirmwarePublisherInfo.MalibuCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["MalibuPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "panther":
                            firmwareUpdateVersion = FirmwarePublisherInfo.PantherCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["PantherPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "cheetah":
                            firmwareUpdateVersion = FirmwarePublisherInfo.CheetahCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["CheetahPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "tiger":
                            firmwareUpdateVersion = FirmwarePublisherInfo.TigerCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["TigerPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "bobcat":
                            firmwareUpdateVersion = FirmwarePublisherInfo.BobcatCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["BobcatPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "lynx":
                            firmwareUpdateVersion = FirmwarePublisherInfo.LynxCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["LynxPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;
                        case "puma":
                            firmwareUpdateVersion = FirmwarePublisherInfo.PumaCloudFirmwareRelease.CompatibleRelease.Version;
                            Publisher.GetPublishFirmwareUpdateVersion(PublishFirmwareDict["PumaPublishFirmware"], out compatibleFirmwareUpdateVersion);
                            break;

                        default:
                            MessageBox.Show(string.Format("Cannot publish to device {0}. Model type {1} is not supported by this version of BrightAuthor.", unitName, model), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                            CloseDialog(false);
                            return;
                    }

                    // The third section of the publish update (fwVersion) cannot be less than the firmware update
                    // The third section of the cloud release firmware version cannot be less than the third section of the compatible release firmware version.
                    // It is ok if the cloud release is a later firmware version - that's designed behavior
                    int firmwareUpdateCompare = NetworkMgr.CompareFirmwareVersions(fwVersion, firmwareUpdateVersion);
                    // The publish stops only when both the device's firmware and the firmware
                    // being published compare below the compatible release. A device below it that
                    // is also receiving a newer update is still published.
                    int compatibleFirmwareUpdateCompare = NetworkMgr.CompareFirmwareVersions(compatibleFirmwareUpdateVersion, firmwareUpdateVersion);

                    if ((firmwareUpdateCompare < 0) && (compatibleFirmwareUpdateCompare < 0))
                    {
                        MessageBox.Show(string.Format("Cannot publish to device {0}. It has firmware that is below the minimum firmware revision required. To publish to this device, you must specify a firmware upgrade.", unitName), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                        CloseDialog(false);
                        return;
                    }
                }

                // Upload only files from the local publish list; the player names them by hash.
                List<FileSpec> lwsFilesToUpload = new List<FileSpec>();
                // Requests whose hash matches no offered file are dropped. A match takes the
                // player's file name but the offered local path, hash and size; the comparison
                // ignores case, so "ABC1" matches "abc1".
                foreach (FileSpec requestedFile in newLWSfilesToCopy)
                {
                    FileSpec offeredFile = FindOfferedFile(filesToTransferViaLWS, requestedFile.HashValue);
                    if (offeredFile != null)
                    {
                        lwsFilesToUpload.Add(new FileSpec() { FileName = requestedFile.FileName, FileToPublish = offeredFile.FileToPublish, HashValue = offeredFile.HashValue, FileSize = offeredFile.FileSize });
                    }
                }

                // If there are any files to copy, provide progress information.
                ProgressNumFiles = lwsFilesToUpload.Count;

                foreach (FileSpec fileSpec in lwsFilesToUpload)
                {
                    // A cancel seen before or after an upload ends the thread with
                    // SignalCompletion, not CloseDialog.
                    if (ContinuePublish)
                    {
                        // The name shown in the progress dialog is the player's requested name.
                        PublishFileName = fileSpec.FileName;
                        UpdateProgress(true);
                        // On failure UploadFileToFenmeTec has already shown the error and closed
                        // the dialog, so this only returns.
                        if (!UploadFileToFenmeTec(fileSpec.FileToPublish.FilePath, fileSpec.FileName, fileSpec.HashValue, lbs))
                            return;
                        if (!ContinuePublish)
                        {
                            SignalCompletion();
                            return;
                        }
                    }
                    else
                    {
                        SignalCompletion();
                        return;
                    }
                }

                // Get ready to write the Local Sync Spec file
                UpdateProgress(false);

                // Write and upload the Local Sync Spec file.
                try
                {
                    NameValueCollection nvc = new NameValueCollection();
                    watchFilePath = Path.Combine(PublishFolder, "new-local-sync.xml");
                    // The sync spec is sent only after all of this player's matched files have
                    // been uploaded.
                    HTTPPost.HttpUploadFile(_publishLWSURL + "UploadSyncSpec", watchFilePath, "new-local-sync.xml", nvc, lbs.UserName, lbs.Password, this);
                }
                catch (Exception e)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorUploadingPresentation"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    Trace.WriteLine("Error uploading the presentation file to the FenmeTec");
                    Trace.WriteLine("Exception is: " + e.ToString());
                    CloseDialog(false);
                }
            }

            // The publish is completed.
            if (PublishUserClosesDialog)
            {
                // Allow the user to click the "Close" button on the
                // Publish Progress screen when the publish is done.
                SignalCompletion();
            }
            else
            {
                CloseDialog(true);
            }
        }

        private void WriteListOfFilesForLWS(string xmlFileName, List<FileSpec> filesToTransferViaLWS)
        {
            XmlTextWriter tmpSyncXmlTextWriter = null;

            // Create a temp file in the publish directory and move it to the final destination. This is done because
            // The Local Web Server will try to download the file before it is complete.
            string tmpXmlFileName = "tmpListOfFiles.xml";
            string tmpXmlFilePath = Path.Combine(PublishFolder, tmpXmlFileName);

            try
            {
                tmpSyncXmlTextWriter = new XmlTextWriter(tmpXmlFilePath, Encoding.UTF8);
                // Indented output only changes whitespace, not the elements written.
                tmpSyncXmlTextWriter.Formatting = Formatting.Indented;

                tmpSyncXmlTextWriter.WriteStartDocument();
                tmpSyncXmlTextWriter.WriteStartElement("files");
                tmpSyncXmlTextWriter.WriteAttributeString("version", "1.0");

                foreach (var fileToTransferViaLWS in filesToTransferViaLWS)
                {
                    tmpSyncXmlTextWriter.WriteStartElement("file");
                    // The "sha1-" prefix matches the pool name used by UploadFileToFenmeTec.
                    string prefixedHashValue = "sha1-" + fileToTransferViaLWS.HashValue;
                    tmpSyncXmlTextWriter.WriteElementString("fullFileName", prefixedHashValue);
                    tmpSyncXmlTextWriter.WriteElementString("fileName", fileToTransferViaLWS.FileName);
                    tmpSyncXmlTextWriter.WriteElementString("filePath", fileToTransferViaLWS.FileToPublish.FilePath);
                    tmpSyncXmlTextWriter.WriteElementString("hashValue", fileToTransferViaLWS.HashValue);
                    tmpSyncXmlTextWriter.WriteElementString("fileSize", fileToTransferViaLWS.FileSize.ToString());
                    tmpSyncXmlTextWriter.WriteEndElement();
                }
                tmpSyncXmlTextWriter.WriteEndElement();
                tmpSyncXmlTextWriter.WriteEndDocument();

                // The writer must be closed before the move, because an open writer still holds
                // the file.
                tmpSyncXmlTextWriter.Close();
                tmpSyncXmlTextWriter = null;

                // Move the file to its final destination
                string watchFilePath = Path.Combine(PublishFolder, xmlFileName);

                // File.Move throws when the destination already exists, so any earlier copy is
                // deleted first.
                if (File.Exists(watchFilePath))
                    File.Delete(watchFilePath);
                File.Move(tmpXmlFilePath, watchFilePath);
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Uploads one file to the player's UploadFile endpoint, which must follow the setting of
        /// _publishLWSURL for this player. "Destination-Filename" puts it at
        /// "pool/sha1-&lt;hash&gt;", the same name the file list gives as fullFileName. On an
        /// exception it shows the error and calls CloseDialog(false) before returning false, so the
        /// caller only returns.
        /// </summary>
        private bool UploadFileToFenmeTec(string filePath, string fileName, string sha1, LocalFenmeTec lbs)
        {
            Trace.WriteLine("UploadFileToFenmeTec: " + fileName);

            // HttpUtility.UrlEncode turns a space into "+", so "My File.jpg" is sent as
            // "My+File.jpg" in Friendly-Filename, while fileName itself is passed unencoded.
            string escapedFileName = HttpUtility.UrlEncode(fileName);
            try
            {
                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("Destination-Filename", "pool/sha1-" + sha1);
                nvc.Add("Friendly-Filename", escapedFileName);
                HTTPPost.HttpUploadFile(_publishLWSURL + "UploadFile", filePath, fileName, nvc, lbs.UserName, lbs.Password, this);
                return (true);
            }
            catch (Exception e)
            {
                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ErrorUploadingFile"), fileName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error uploading file " + fileName + " to the FenmeTec");
                Trace.WriteLine("Exception is: " + e.ToString());
                CloseDialog(false);
                return (false);
            }
        }

        /// <summary>
        /// Linear scan that returns the first offered file whose hash equals hashValue, ignoring
        /// case. It returns null when nothing matches. With duplicate hashes the earliest entry
        /// wins, and equal hashes name equal content, so which path is used does not change the
        /// upload.
        /// </summary>
        private static FileSpec FindOfferedFile(List<FileSpec> offeredFiles, string hashValue)
        {
            foreach (FileSpec offeredFile in offeredFiles)
            {
                if (string.Equals(offeredFile.HashValue, hashValue, StringComparison.OrdinalIgnoreCase))
                    return offeredFile;
            }
            return null;
        }

        private List<FileSpec> GetFilesToCopy(string xml, out string family, out string model, out string fwVersion, out int fwVersionNumber)
        {
            List<FileSpec> fileSpecs = new List<FileSpec>();

            XmlDocument doc = new XmlDocument();
            // With no resolver, the document loads without fetching any external DTD or entity.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // Get the attributes of the root element
            family = string.Empty;
            model = string.Empty;
            fwVersion = string.Empty;
            fwVersionNumber = -1;
            // Only the root element's attributes are read; attributes on nested elements are not
            // looked at.
            XmlAttributeCollection attributes = doc.DocumentElement.Attributes;
            if (attributes != null)
            {
                foreach (XmlAttribute attr in attributes)
                {
                    switch (attr.Name)
                    {
                        case "Family":
                            family = attr.Value;
                            break;
                        case "Model":
                            model = attr.Value;
                            break;
                        case "FWVersion":
                            fwVersion = attr.Value;
                            break;
                        case "FWVersionNumber":
                            // Convert.ToInt32 throws FormatException on non-numeric text; the
                            // caller catches it as a communication error.
                            fwVersionNumber = System.Convert.ToInt32(attr.Value);
                            break;
                    }
                }
            }

            XmlNodeList filesNodeList = doc.GetElementsByTagName("file");
            foreach (XmlElement fileElement in filesNodeList)
            {
                string fileName = "";
                string filePath = "";
                long fileSize = 0;
                string hashValue = "";

                XmlNodeList fileNameNodes = fileElement.GetElementsByTagName("fileName");
                // A child is read only when exactly one such element exists. None or several leave
                // the default, so a duplicated <fileName> yields "".
                if (fileNameNodes.Count == 1)
                {
                    fileName = ((XmlElement)fileNameNodes[0]).InnerText.Trim();
                }

                XmlNodeList filePathNodes = fileElement.GetElementsByTagName("filePath");
                if (filePathNodes.Count == 1)
                {
                    filePath = ((XmlElement)filePathNodes[0]).InnerText.Trim();
                }

                XmlNodeList hashValueNodes = fileElement.GetElementsByTagName("hashValue");
                if (hashValueNodes.Count == 1)
                {
                    hashValue = ((XmlElement)hashValueNodes[0]).InnerText.Trim();
                }

                XmlNodeList fileSizeNodes = fileElement.GetElementsByTagName("fileSize");
                if (fileSizeNodes.Count == 1)
                {
                    // Convert.ToInt64 throws on non-numeric size text, which fails the whole
                    // parse.
                    fileSize = Convert.ToInt64(((XmlElement)fileSizeNodes[0]).InnerText.Trim());
                }

                // An entry with an empty hash is still listed, but it only matches an offered file
                // whose own hash is empty.
                fileSpecs.Add(new FileSpec() { FileName = fileName, FileToPublish = new SimpleFileToPublish() { FilePath = filePath }, HashValue = hashValue, FileSize = fileSize });
            }

            return (fileSpecs);
        }
    }
}
