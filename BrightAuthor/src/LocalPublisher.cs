/*
 * Publishes presentations and player setup files to a local folder by filling the publish
 * properties inherited from LocalStoragePublisherUtils and then calling its publish routines.
 * PublishToLocalStorage records the caller's options and firmware choices, redirects output into
 * an "update" or "fwUpdate" subfolder for USB updates, creates the pool, feed_cache and feedPool
 * folders, gathers presentations unless only firmware is published, and then calls
 * PublishToStorage. PublishForLocalSetup copies template scripts, web pages and XML from the
 * application's templates folder into a target folder and ends by writing local-sync.xml. Both
 * WriteSystemFile overloads share one pool layout: each file is stored as "sha1-" plus its hash,
 * under a subfolder from GetPoolFilePath, and is registered with AddToLocalSyncSpecList.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Windows;
using Microsoft.Win32;

namespace BrightAuthor
{
    public class LocalPublisher : LocalStoragePublisherUtils
    {
        /// <summary>
        /// Created on the first GetInstance call and returned on every later call, so inherited
        /// publish state carries over from one publish to the next.
        /// </summary>
        private static LocalPublisher _localPublisher;

        public static LocalPublisher GetInstance()
        {
            if (_localPublisher == null)
            {
                _localPublisher = new LocalPublisher();
            }
            return _localPublisher;
        }

        /// <summary>
        /// Private, so instances can only come from GetInstance.
        /// </summary>
        private LocalPublisher()
        {

        }

        /// <summary>
        /// Returns false if the folders cannot be created, if RetrievePresentations fails, or if an
        /// old current-sync.xml cannot be removed; otherwise it runs PublishToStorage and returns
        /// true. The twelve firmware arguments are stored in PublishFirmwareDict under fixed key
        /// names.
        /// </summary>
        public bool PublishToLocalStorage(PresentationScheduler presentationScheduler,
            List<ScheduledPresentation> scheduledPresentations, string publishFolder, bool standalonePublish,
            bool publishALROVIKSetup, bool publishStandaloneSetup, bool publishToUSBUpdate, bool publishUSBFWUpdate,
            PublishPasswordType publishPasswordType, string publishPassphrase, string obfuscatedPassphrase,
            PublishFirmware.FirmwareUpdateType firmwareUpdateType, PublishFirmware raptorPublishFirmware, PublishFirmware cobraPublishFirmware,
            PublishFirmware pumaPublishFirmware, PublishFirmware paganiPublishFirmware, PublishFirmware panteraPublishFirmware,
            PublishFirmware impalaPublishFirmware, PublishFirmware malibuPublishFirmware, PublishFirmware pantherPublishFirmware,
            PublishFirmware cheetahPublishFirmware, PublishFirmware tigerPublishFirmware, PublishFirmware bobcatPublishFirmware,
            PublishFirmware lynxPublishFirmware, bool userClosesDialog)
        {
            StandalonePublish = standalonePublish;
            SimpleNetworkingEnabled = false;

            PublishPresentationScheduler = presentationScheduler;
            PublishScheduledPresentations = scheduledPresentations;
            PublishALROVIKSetup = publishALROVIKSetup;
            PublishStandaloneSetup = publishStandaloneSetup;
            PublishToUSBUpdate = publishToUSBUpdate;
            PublishUSBFWUpdate = publishUSBFWUpdate;
            PublishPasswordType = publishPasswordType;
            PublishPassphrase = publishPassphrase;
            PublishObfuscatedPassphrase = obfuscatedPassphrase;
            PublishFolder = publishFolder;
            // The firmware folder starts out as the publish folder, and the USB branches below
            // move both into the same subfolder.
            PublishFirmwareFolder = publishFolder;
            PublishTarget = "folder";
            // The shared instance may still hold sync spec entries from an earlier publish, so
            // they are cleared before this publish adds new ones.
            PublishFilesInSyncSpec.Clear();
            PublishUserClosesDialog = userClosesDialog;

            if(PublishToUSBUpdate == true) 
            {
                PublishFolder = Path.Combine(PublishFolder, "update");
                PublishFirmwareFolder = PublishFolder;
            }
            else if(PublishUSBFWUpdate == true)
            {
                PublishFolder = Path.Combine(PublishFolder, "fwUpdate");
                PublishFirmwareFolder = PublishFolder;
            }
            PublishFirmwareType = firmwareUpdateType;
            PublishFirmwareDict["CobraPublishFirmware"] = cobraPublishFirmware;       
            PublishFirmwareDict["RaptorPublishFirmware"] = raptorPublishFirmware;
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

            // Working folder for this publish. Every path built below uses PublishFolder after any
            // USB redirection.
            TmpFolder = BrightAuthorUtils.CreateTmpFolder();
            
            // create pool
            string poolFolder = Path.Combine(PublishFolder, "pool");
            string feedCacheFolder = Path.Combine(PublishFolder, "feed_cache");
            string simpleFeedPool = Path.Combine(PublishFolder, "feedPool");

            try
            {
                // CreateDirectory does not fail when a folder already exists, so publishing again
                // into the same target works.
                Directory.CreateDirectory(poolFolder);
                Directory.CreateDirectory(feedCacheFolder);
                Directory.CreateDirectory(simpleFeedPool);

            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorCreatingFolder"), 
                    poolFolder), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error creating pool folder");
                Trace.WriteLine("Exception is: " + e.ToString());
                return false;
            }

            // Stays null. A local publish builds no networked download map before calling
            // RetrievePresentations.
            Dictionary<string, string> networkedDownloads = null;

            // A USB firmware update publishes no presentations. It skips retrieval and empties
            // PublishAllFilesToCopy so that no content files are queued for the copy.
            if (!PublishUSBFWUpdate)
            {
                if (!RetrievePresentations(scheduledPresentations, networkedDownloads, true))
                {
                    return false;
                }

                // Without ALROVIK setup, any current-sync.xml left by an earlier publish is removed.
                // File.Delete does not throw if the file is absent, so a missing file does not
                // fail the publish.
                if (!PublishALROVIKSetup)
                {
                    try
                    {
                        File.Delete(Path.Combine(PublishFolder, "current-sync.xml"));
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error deleting current-sync.xml");
                        Trace.WriteLine("Exception is: " + e.ToString());
                        return false;
                    }

                }
            }
            else
            {
                PublishAllFilesToCopy.Clear();
            }

            PublishToStorage();
            // Saves "folder" as the user's publish target once the publish has run.
            UserPreferences.PublishTarget = PublishTarget;

            return true;
        }

        /// <summary>
        /// Creates the pool folders in targetFolder, then pools and registers each setup file. It
        /// returns early if any of the first three template copies fails, after WriteSystemFile has
        /// shown an error dialog. The four-argument overload used later has no try/catch, so its
        /// exceptions reach the caller.
        /// </summary>
        public void PublishForLocalSetup(string targetFolder)
        {
            TmpFolder = BrightAuthorUtils.CreateTmpFolder();
            PublishFilesInSyncSpec.Clear();
            
            Directory.CreateDirectory(Path.Combine(targetFolder, "pool"));
            Directory.CreateDirectory(Path.Combine(targetFolder, "feed_cache"));
            Directory.CreateDirectory(Path.Combine(targetFolder, "feedPool"));

            // The autorun script goes to the folder root as pending-autorun.brs and is registered
            // in the sync spec as autorun.brs in the "script" group.
            var succeeded = WriteSystemFile("autoxml.brs", "autorun.brs", "pending-autorun.brs", targetFolder, true, "script");
            if (!succeeded)
            {
                return;
            }

            succeeded = WriteSystemFile("autoplugins.brs", "autoplugins.brs", "autoplugins.brs", targetFolder, true, "script");
            if (!succeeded)
            {
                return;
            }

            // writeToRoot is false, so the empty root name is never used and the file only goes to
            // the pool.
            succeeded = WriteSystemFile("autoscheduleSetup.xml", "autoschedule.xml", "", targetFolder, false, string.Empty);
            if (!succeeded)
            {
                return;
            }

            // PublishResources produces a file inside TmpFolder, and that file is pooled as
            // resources.txt.
            var tmp = UserPreferences.PublishResources(TmpFolder);
            WriteSystemFile("resources.txt", tmp, targetFolder, string.Empty);
            var uri = new Uri("templates/deviceWebPage.html", UriKind.Relative);
            // The relative Uri turns back into the string "templates/deviceWebPage.html", which is
            // joined to the application's base directory.
            var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            WriteSystemFile("_deviceWebPage.html", filePath, targetFolder, string.Empty);
            uri = new Uri("templates/deviceIdWebPage.html", UriKind.Relative);
            var devicesIdWebPagefilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            WriteSystemFile("_deviceIdWebPage.html", devicesIdWebPagefilePath, targetFolder, string.Empty);
            uri = new Uri("templates/featureMinRevs.xml", UriKind.Relative);
            var featureRevsFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            WriteSystemFile("featureMinRevs.xml", featureRevsFilePath, targetFolder, string.Empty);

            // The Bose product list is included only when BoseMgr reports that it exists.
            if(BoseMgr.BoseProductsExist)
            {
                var boseProductsFile = BoseMgr.BoseProductsPath;
                WriteSystemFile("BoseProducts.xml", boseProductsFile, targetFolder, string.Empty);

                if (!succeeded)
                {
                    return;
                }
            }

            // Written last, so local-sync.xml covers every entry added by the calls above.
            succeeded = WriteLocalSyncSpec(targetFolder, "local-sync.xml", false, false);

        }

        /// <summary>
        /// Shows a folder picker that starts at the saved local storage directory. An empty result
        /// leaves both the saved directory and the text box unchanged.
        /// </summary>
        public void btnBrowseForLocalStorageTarget_Click(object sender, RoutedEventArgs e)
        {
            var storageLocation = BrowseForStorageTarget("SelectPresentationFolder",
                BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsLocalStorage));
            if (storageLocation != string.Empty)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsLocalStorage, storageLocation);
                MainWindow.txtBoxLocalStorageTarget.Text = storageLocation;
            }
        }

        /// <summary>
        /// Copies templates/initialFileName into the pool and registers it under secondaryFileName
        /// in groupName. When writeToRoot is true, it first copies the file to the folder root as
        /// tertiaryFileName. Any failure shows a localized error dialog, is traced, and returns
        /// false.
        /// </summary>
        private bool WriteSystemFile(string initialFileName, string secondaryFileName, string tertiaryFileName, string targetFolder, bool writeToRoot, string groupName)
        {
            var sha1 = string.Empty;
            var poolFilePath = string.Empty;
            var poolFilePath2 = string.Empty;
            var uri = new Uri("templates/" + initialFileName, UriKind.Relative);
            var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uri.ToString());

            try
            {
                if (writeToRoot)
                {
                    // Overwrites any existing file at the root with the same name.
                    File.Copy(filePath, Path.Combine(targetFolder, tertiaryFileName), true);
                }

                // The hash comes from the template source, so identical content always maps to the
                // same pool file name.
                sha1 = BrightAuthorUtils.GetSHA1Hash(filePath);
                poolFilePath2 = GetPoolFilePath(Path.Combine(targetFolder, "pool"), sha1, true);
                // For a hash h, the file lands at pool/<subfolder from GetPoolFilePath>/sha1-h,
                // and overwrite is allowed because same-named pool files have identical content.
                poolFilePath = Path.Combine(targetFolder, "pool", poolFilePath2, "sha1-" + sha1);
                File.Copy(filePath, poolFilePath, true);

                // The sync spec entry records the player-side name, the source path, the hash and
                // the group.
                AddToLocalSyncSpecList(secondaryFileName, filePath, sha1, groupName);

            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorCopyingFileCancelPublish"),
                    filePath), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error copying file " + filePath + " to " + targetFolder);
                Trace.WriteLine("Exception is: " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pools a file given by its full path, with no template lookup and no root copy. It has no
        /// exception handling, so copy or hash errors propagate to the caller.
        /// </summary>
        private void WriteSystemFile(string fileName, string filePath, string targetFolder, string groupName)
        {
            var sha1 = string.Empty;
            var poolFilePath = string.Empty;
            var poolFilePath2 = string.Empty;

            sha1 = BrightAuthorUtils.GetSHA1Hash(filePath);
            poolFilePath2 = GetPoolFilePath(Path.Combine(targetFolder, "pool"), sha1, true);
            poolFilePath = Path.Combine(targetFolder, "pool", poolFilePath2, "sha1-" + sha1);
            File.Copy(filePath, poolFilePath, true);

            AddToLocalSyncSpecList(fileName, filePath, sha1, groupName);
        }      

    }

}
