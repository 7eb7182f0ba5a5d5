/*
 * Fetches a unit's detailed status over HTTP on port 8080 and fills a LocalFenmeTec object with
 * it, either on a BackgroundWorker or synchronously on the caller's thread. The two public
 * starters set a shared mode flag, add the unit's address to the proxy bypass list and start the
 * worker. bw_DoWork reads that flag to choose between a plain status fetch and a connect check
 * followed by credential assignment and the same fetch. On completion, a non-null result gets a
 * thumbnail decoded from its snapshot bytes and, if the constructor asked for it, is handed to
 * LocalFenmeTecMgr through the application dispatcher. Small data classes for credentials, added
 * and hidden units and snapshot settings follow.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Media;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace BrightAuthor
{
    class LocalFenmeTecBackgroundWorker
    {
        /// <summary>
        /// When true, each successful result is passed to LocalFenmeTecMgr.FenmeTecDetailsRetrieved
        /// after the worker completes.
        /// </summary>
        private bool _callbackLocalFenmeTecMgr;
        private BackgroundWorker _lbsBackgroundWorker;
        /// <summary>
        /// Set on the caller's thread just before RunWorkerAsync and read on the worker thread in
        /// bw_DoWork, so it chooses the path for the run being started.
        /// </summary>
        private bool _getDetailedStatusOnly = true;

        public LocalFenmeTecBackgroundWorker(bool callbackLocalFenmeTecMgr)
        {
            _callbackLocalFenmeTecMgr = callbackLocalFenmeTecMgr;
            _lbsBackgroundWorker = new BackgroundWorker();

            _lbsBackgroundWorker.DoWork += new DoWorkEventHandler(bw_DoWork);
            _lbsBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /// <summary>
        /// A null or empty address only logs and returns, so no worker runs and no completion
        /// callback follows.
        /// </summary>
        public void GetDetailedStatus (LocalFenmeTec localFenmeTec)
        {
            _getDetailedStatusOnly = true;

            if (localFenmeTec.IPAddress == null || localFenmeTec.IPAddress == string.Empty)
            {
                System.Console.WriteLine("GetDetailedStatus invoked but ipAddress not specified - error ");
                return;
            }

            System.Console.WriteLine("GetDetailedStatus for " + localFenmeTec.IPAddress);

            NetworkMgr.AddLocalAddresstoProxyBypassList(localFenmeTec.IPAddress);

            // One worker serves both starters, and BackgroundWorker.RunWorkerAsync throws while a
            // run is still busy, so callers must wait for completion before starting another
            // fetch.
            _lbsBackgroundWorker.RunWorkerAsync(localFenmeTec);
        }

        /// <summary>
        /// Blocks the calling thread for up to two requests, each with Timeout set to 10000. The
        /// return value is discarded, so callers read the updates from the object they passed in.
        /// No thumbnail is decoded and no manager callback is made.
        /// </summary>
        public static void GetDetailedStatusSync(LocalFenmeTec localFenmeTec)
        {
             GetDetailedFenmeTecStatus(localFenmeTec);
        }

        public void ConnectAndGetDetailedStatus(LocalFenmeTec localFenmeTec)
        {
            _getDetailedStatusOnly = false;

            if (localFenmeTec.IPAddress == null || localFenmeTec.IPAddress == string.Empty)
            {
                System.Console.WriteLine("ConnectAndGetDetailedStatus invoked but ipAddress not specified - error ");
                return;
            }

            System.Console.WriteLine("ConnectAndGetDetailedStatus for " + localFenmeTec.IPAddress);

            NetworkMgr.AddLocalAddresstoProxyBypassList(localFenmeTec.IPAddress);

            _lbsBackgroundWorker.RunWorkerAsync(localFenmeTec);
        }

        /// <summary>
        /// e.Result is null when the fetch or the connect check fails, which bw_RunWorkerCompleted
        /// treats as "nothing to report".
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            LocalFenmeTec localFenmeTec = (LocalFenmeTec)e.Argument;

            if (_getDetailedStatusOnly == true)
            {
                e.Result = GetDetailedFenmeTecStatus(localFenmeTec);
            }
            else
            {
                e.Result = ConnectAndGetDetailedFenmeTecStatus(localFenmeTec);
            }
        }
        
        /// <summary>
        /// e.Error is set only if DoWork threw past the fetch's own catch, for example from the
        /// connect check. Failed runs end silently, with no callback.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null)
            {

                LocalFenmeTec lbs = (LocalFenmeTec)e.Result;

                lbs.IsConnected = true;

                if (lbs.ThumbnailImageData != null && lbs.ThumbnailImageData.Length > 0)
                {
                    // Only the width is set, so WPF scales the height to keep the aspect ratio. A
                    // 400x300 snapshot decodes to 100x75.
                    lbs.Thumbnail = ByteToImage(lbs.ThumbnailImageData, 100);
                }

                if (_callbackLocalFenmeTecMgr == true)
                {
                    // Queued on the application's dispatcher rather than called inline, so the
                    // manager runs on the UI thread after this handler returns.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(
                        DispatcherPriority.Normal, new System.Threading.SendOrPostCallback(delegate {
                            LocalFenmeTecMgr.FenmeTecDetailsRetrieved(lbs);
                        }), null);
                }
            }

        }

        /// <summary>
        /// Updates the passed object in place and returns that same instance. A 200 status parses
        /// the fields, and a 401 status marks access as denied but still returns the object. Any
        /// other status or any exception returns null after writing a placeholder unit name.
        /// </summary>
        private static LocalFenmeTec GetDetailedFenmeTecStatus(LocalFenmeTec lbs)
        {
            HTTPGet httpget = null;

            try
            {
                // Reset first, so flags left over from an earlier fetch on the same object don't
                // survive a failure.
                lbs.IsConnected = false;
                lbs.AccessDenied = false;

                httpget = new HTTPGet();

                string url = "http://" + lbs.IPAddress + ":8080" + "/GetCurrentStatus";

                httpget.Timeout = 10000;
                httpget.SetUsernamePassword(lbs.UserName, lbs.Password);
                httpget.Request(url);

                if (httpget.StatusCode == 200)
                {
                    string responseBody = httpget.ResponseBody;

                    System.Xml.XmlDocument outputXmlDoc = new System.Xml.XmlDocument();

                    outputXmlDoc.LoadXml(responseBody);

                    System.Xml.XmlNodeList FenmeTecStatusList = outputXmlDoc.GetElementsByTagName("FenmeTecStatus");

                    // Only the first FenmeTecStatus element is read. A missing element leaves the
                    // fields unchanged but still counts as success.
                    if (FenmeTecStatusList.Count > 0)
                    {
                        foreach (System.Xml.XmlNode FenmeTecStatusNode in FenmeTecStatusList[0].ChildNodes)
                        {
                            // Each child must have a "label" attribute. One without it throws
                            // here, and the catch below turns the whole fetch into a null result.
                            string label = ((System.Xml.XmlAttribute)FenmeTecStatusNode.Attributes.GetNamedItem("label")).Value;
                            string nodeText = FenmeTecStatusNode.InnerText;

                            // Labels not listed below are ignored.
                            switch (label)
                            {
                                case "Unit Name":
                                    {
                                        lbs.UnitName = nodeText;
                                        break;
                                    }
                                case "Unit Naming Method":
                                    {
                                        lbs.UnitNamingMethod = nodeText;
                                        break;
                                    }
                                case "Unit Description":
                                    {
                                        lbs.UnitDescription = nodeText;
                                        break;
                                    }
                                case "Serial Number":
                                    {
                                        // The serial number is stored in Label, not in a separate
                                        // serial field.
                                        lbs.Label = nodeText;
                                        break;
                                    }
                                case "Model":
                                    {
                                        lbs.Model = nodeText;
                                        break;
                                    }
                                case "Firmware":
                                    {
                                        lbs.FirmwareVersion = nodeText;
                                        break;
                                    }
                                case "Autorun":
                                    {
                                        lbs.AutorunVersion = nodeText;
                                        break;
                                    }
                                case "Device Uptime":
                                    {
                                        lbs.DeviceUptime = nodeText;
                                        break;
                                    }
                                case "Active Presentation":
                                    {
                                        lbs.ActivePresentation = nodeText;
                                        break;
                                    }
                                case "Functionality":
                                    {
                                        lbs.Functionality = nodeText;
                                        break;
                                    }
                                case "Snapshot ID":
                                    {
                                        lbs.SnapshotId = nodeText;
                                        break;
                                    }
                                case "Snapshot Display Portrait":
                                    {
                                        // Convert.ToBoolean accepts only "true" or "false", in any
                                        // case. Other text throws FormatException, which sends the
                                        // fetch to the catch and returns null.
                                        lbs.SnapshotDisplayPortrait = Convert.ToBoolean(nodeText);
                                        break;
                                    }
                            }
                        }

                    }
                }
                else
                {
                    if (httpget.StatusCode == 401)
                    {
                        // Unlike the other failures, this one continues to the snapshot step and
                        // returns the object with IsConnected set to true.
                        lbs.UnitName = "Access to " + lbs.IPAddress + " denied";
                        lbs.UnitNamingMethod = "unitNameOnly";
                        lbs.AccessDenied = true;
                    }
                    else
                    {
                        lbs.UnitName = "Unable to connect to " + lbs.IPAddress;
                        lbs.UnitNamingMethod = "unitNameOnly";
                        return null;
                    }
                }

                // get thumbnail if snapshots enabled

                if (lbs.SnapshotId != string.Empty)
                {
                    httpget = new HTTPGet();

                    url = "http://" + lbs.IPAddress + ":8080" + "/GetSnapshot?ID=" + lbs.SnapshotId;

                    httpget.Timeout = 10000;
                    httpget.SetUsernamePassword(lbs.UserName, lbs.Password);
                    byte[] curlResponse = httpget.RequestToMemory(url);

                    // On any other status, ThumbnailImageData keeps its previous value.
                    if (httpget.StatusCode == 200)
                    {
                        lbs.ThumbnailImageData = curlResponse;
                    }

                }

                lbs.IsConnected = true;

                return lbs;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error in GetDetailedFenmeTecStatus");
                Trace.WriteLine("Exception is: " + e.ToString());

                lbs.UnitName = "Unable to connect to " + lbs.IPAddress;
                lbs.UnitNamingMethod = "unitNameOnly";
                return null;
            }

        }

        /// <summary>
        /// BitmapCacheOption.OnLoad decodes the whole image during EndInit, so the bitmap no longer
        /// depends on the stream afterward. Bytes that are not a valid image make EndInit throw.
        /// </summary>
        public static ImageSource ByteToImage(byte[] imageData, int decodePixelWidth)
        {
            BitmapImage biImg = new BitmapImage();
            MemoryStream ms = new MemoryStream(imageData);
            biImg.BeginInit();
            biImg.DecodePixelWidth = decodePixelWidth;
            biImg.CacheOption = BitmapCacheOption.OnLoad;
            biImg.StreamSource = ms;
            biImg.EndInit();

            return biImg;
        }

        /// <summary>
        /// First confirms the unit is reachable through CanConnectToFenmeTec, which fills the five
        /// values passed by ref. If that fails, it writes a placeholder name and returns null
        /// without making any status request. Otherwise it copies the values onto the object, and
        /// GetDetailedFenmeTecStatus later overwrites any that /GetCurrentStatus also reports.
        /// </summary>
        private LocalFenmeTec ConnectAndGetDetailedFenmeTecStatus(LocalFenmeTec lbs)
        {
            string unitName = "";
            string unitNamingMethod = "";
            string unitDescription = "";
            string serialNumber = "";
            string functionality = "";

            if (LocalFenmeTec.CanConnectToFenmeTec(lbs.IPAddress, ref unitName, ref unitNamingMethod, ref unitDescription, ref serialNumber, ref functionality) == false)
            {
                lbs.UnitName = "Unable to connect to " + lbs.IPAddress;
                lbs.UnitNamingMethod = "unitNameOnly";
                return null;
            }

            lbs.UnitName = unitName;
            lbs.UnitNamingMethod = unitNamingMethod;
            lbs.UnitDescription = unitDescription;
            lbs.Label = serialNumber;
            lbs.Functionality = functionality;

            // The credentials must be assigned before GetDetailedFenmeTecStatus, which sends
            // UserName and Password with both of its requests.
            LocalFenmeTecMgr.AssignLocalFenmeTecCredentials(lbs);
 
            return LocalFenmeTecBackgroundWorker.GetDetailedFenmeTecStatus(lbs);
        }

    }

    class FenmeTecCredentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    class AddedFenmeTec
    {
        public string IPAddress { get; set; }
    }

    class HiddenFenmeTec
    {
        public string SerialNumber { get; set; }
    }

    public class SnapshotData
    {
        public bool DisplayPortraitMode { get; set; }
        public List<SnapshotItem> SnapshotItems { get; set; }
    }

    public class SnapshotItem
    {
        public string DateTime { get; set; }
        public string Id { get; set; }
    }

    public class SnapshotConfig
    {
        public bool Enabled { get; set; }
        public int Interval { get; set; }
        public int MaxImages { get; set; }
        public int Quality { get; set; }
        public int ResX { get; set; }
        public int ResY { get; set; }
    }

}
