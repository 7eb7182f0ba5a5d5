using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Publishes to the network service: the firmware update of each player family and the
    /// schedule of a group go up as library content; the presentations of a network setup are
    /// copied beside the setup files.
    /// </summary>
    public class ALROVIKPublisher : NetworkPublisherUtils
    {
        private static ALROVIKPublisher _alrovikPublisher;

        public static ALROVIKPublisher GetInstance()
        {
            if (_alrovikPublisher == null)
            {
                _alrovikPublisher = new ALROVIKPublisher();
            }
            return _alrovikPublisher;
        }

        /// <summary>
        /// Nothing cancels these uploads (they run while the user waits), so the upload is never
        /// asked to stop.
        /// </summary>
        private ALROVIKPublisher()
        {
            ContinuePublish = true;
        }

        /// <summary>
        /// Puts one family's firmware update on the network under the file name the player looks
        /// for; contentActualPath is its version, which the group keeps. contentId is -1 with an
        /// empty version when the family gets no update. Returns false after reporting a failed
        /// upload.
        /// </summary>
        public bool PublishFirmwareUpdateToNetwork(PublishFirmware publishFirmware, PublishFirmware.FirmwareUpdateType firmwareUpdateType,
            out int contentId, out string contentActualPath)
        {
            contentId = -1;
            contentActualPath = string.Empty;
            string targetFileName = publishFirmware.GetFirmwareUpdateTargetFileName(firmwareUpdateType);
            string filePath;

            switch (publishFirmware.FirmwareUpdateSource)
            {
                case "existing":
                    contentId = publishFirmware.ExistingFWContentID;
                    contentActualPath = contentId > 0 ? publishFirmware.ExistingVersion : string.Empty;
                    return true;
                case "specific":
                    filePath = publishFirmware.FirmwareUpdateSourceFilePath;
                    break;
                case "production":
                case "beta":
                case "compatible":
                    string url = publishFirmware.FirmwareUpdateSource == "production" ? publishFirmware.ProductionReleaseURL :
                        publishFirmware.FirmwareUpdateSource == "beta" ? publishFirmware.BetaReleaseURL : publishFirmware.CompatibleReleaseURL;
                    filePath = Path.Combine(BrightAuthorUtils.CreateTmpFolder(), targetFileName);
                    HTTPGet httpGet = new HTTPGet();
                    httpGet.RequestToFile(url, filePath);
                    if (httpGet.StatusCode != 200)
                    {
                        ShowPublishError(url);
                        return false;
                    }
                    break;
                default:
                    return true;
            }

            contentId = CopyFileToNetwork(filePath, targetFileName, -1, false, true, GetContentTypeAsString(targetFileName));
            if (contentId < 0)
            {
                ShowPublishError(filePath);
                return false;
            }
            GetPublishFirmwareUpdateVersion(publishFirmware, out contentActualPath);
            return true;
        }

        /// <summary>
        /// Uploads the group's schedule file and returns its content id, or -1 after reporting a
        /// failure.
        /// </summary>
        public int PublishAutoscheduleToNetwork(PresentationScheduler presentationScheduler, string groupName)
        {
            string scheduleFilePath = Path.Combine(BrightAuthorUtils.CreateTmpFolder(), "autoschedule.xml");
            if (!presentationScheduler.WriteAutoscheduleFile(groupName, presentationScheduler.AllScheduledPresentations, scheduleFilePath))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorCreatingAutoschedule"), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return -1;
            }

            int contentId = CopyFileToNetwork(scheduleFilePath, "autoschedule.xml", -1, false, true, GetContentTypeAsString("autoschedule.xml"));
            if (contentId < 0)
            {
                ShowPublishError(scheduleFilePath);
                return -1;
            }
            return contentId;
        }

        /// <summary>
        /// Copies each presentation file, with the presentations it links to, into the setup folder
        /// so the players set up with it have them at hand.
        /// </summary>
        public void PublishPresentationsToALROVIKSetup(Dictionary<string, string> presentationPaths, string destinationFolder)
        {
            Dictionary<string, string> presentationsToCopy = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in presentationPaths)
            {
                presentationsToCopy[Path.GetFileName(kvp.Value)] = kvp.Value;
                GetLinkedPresentations(kvp.Value, presentationsToCopy, false);
            }

            foreach (KeyValuePair<string, string> kvp in presentationsToCopy)
            {
                try
                {
                    File.Copy(kvp.Value, Path.Combine(destinationFolder, kvp.Key), true);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error copying " + kvp.Value + " to " + destinationFolder);
                    Trace.WriteLine(e.ToString());
                    ShowPublishError(kvp.Value);
                    return;
                }
            }
        }

        private static void ShowPublishError(string filePath)
        {
            MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorCopyingFile"), filePath),
                BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
