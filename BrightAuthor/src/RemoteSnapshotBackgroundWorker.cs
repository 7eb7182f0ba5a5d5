using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media;

namespace BrightAuthor
{
    /// <summary>
    /// Fetches one snapshot from a player in the background and hands it, decoded at the given
    /// width, to the callback on the thread that started it. userState goes back unchanged.
    /// </summary>
    public class RemoteSnapshotBackgroundWorker
    {
        public delegate void RemoteSnapshotGeneratorCallback(LocalFenmeTec lbs, ImageSource snapshotImageSource, byte[] imageData, object userState);

        public RemoteSnapshotBackgroundWorker(LocalFenmeTec lbs, string snapshotId, int decodePixelWidth, RemoteSnapshotGeneratorCallback callback, object userState)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => e.Result = LocalFenmeTecMgr.GetRemoteSnapshot(lbs, snapshotId);
            worker.RunWorkerCompleted += (sender, e) =>
            {
                byte[] imageData = (e.Error == null) ? (byte[])e.Result : null;
                if (e.Error != null)
                {
                    Trace.WriteLine("Error getting snapshot " + snapshotId + " from " + lbs.IPAddress);
                    Trace.WriteLine("Exception is: " + e.Error.ToString());
                }
                ImageSource imageSource = (imageData != null && imageData.Length > 0) ? LocalFenmeTecBackgroundWorker.ByteToImage(imageData, decodePixelWidth) : null;
                callback(lbs, imageSource, imageData, userState);
            };
            worker.RunWorkerAsync();
        }
    }
}
