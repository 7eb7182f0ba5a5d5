using System;
using System.Collections.Generic;
using System.Diagnostics;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    /// <summary>
    /// What the publishers that upload to the network share: finding a file already in the
    /// network library, uploading a file as library content, and the content type of a file.
    /// </summary>
    public class NetworkPublisherUtils : Publisher
    {
        /// <summary>
        /// Looks the file up in the network library by name. A library file of that name with the
        /// same content gives its contentId and needs no upload; with other content (checked when
        /// compareHash is set) fileAlreadyOnNetwork is set so the caller can ask to overwrite it.
        /// </summary>
        protected void CheckForFileOnNetwork(string filePath, string fileName, ref int contentId, ref bool fileAlreadyOnNetwork,
            bool encryptContent, bool compareHash, ref bool fileMixedContent)
        {
            contentId = -1;
            fileAlreadyOnNetwork = false;
            fileMixedContent = false;

            List<Content> contentList = BSNAPIInterface.GetContent("[FileName] IS '" + fileName.Replace("'", "''") + "'", null);
            if (contentList == null || contentList.Count == 0)
            {
                return;
            }

            Content content = contentList[0];
            contentId = content.Id;
            if (compareHash && !string.Equals(content.FileHash, BrightAuthorUtils.GetSHA1Hash(filePath), StringComparison.OrdinalIgnoreCase))
            {
                fileAlreadyOnNetwork = true;
            }
        }

        /// <summary>
        /// Uploads the file to the network library, replacing content contentId when it is one,
        /// and returns the content id, or a negative value when the upload failed.
        /// </summary>
        protected int CopyFileToNetwork(string filePath, string fileName, int contentId, bool throwException, bool replaceFile, string contentType)
        {
            try
            {
                if (NetworkFileUploader == null)
                {
                    NetworkFileUploader = new NetworkFileUploader();
                }
                NetworkMgr networkMgr = NetworkMgr.GetInstance();
                PublishFileName = filePath;
                return NetworkFileUploader.UploadFile(networkMgr.BNMCredentials, fileName, filePath, contentId, null, true, replaceFile, contentType, null, this);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in CopyFileToNetwork uploading " + filePath);
                Trace.WriteLine(e.ToString());
                if (throwException)
                {
                    throw;
                }
                return -1;
            }
        }

        protected string GetContentTypeAsString(string fileName)
        {
            if (BrightAuthorUtils.IsImageFile(fileName))
            {
                return ContentType.Image.ToString();
            }
            if (BrightAuthorUtils.IsVideoFile(fileName))
            {
                return ContentType.Video.ToString();
            }
            if (BrightAuthorUtils.IsAudioFile(fileName))
            {
                return ContentType.Audio.ToString();
            }
            return ContentType.Other.ToString();
        }
    }
}
