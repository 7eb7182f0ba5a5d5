using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace BrightAuthor
{
    public partial class Publisher
    {
        private class FenmeTecPoolItem
        {
            public int FileSize { get; set; }
            public string HashValue { get; set; }
        };

        public class FenmeTecDownloadItem
        {
            public string FileName { get; set; }
            public string FilePath { get; set; }
            public long FileSize { get; set; }
            public string HashValue { get; set; }
            public string GroupName { get; set; }
        };
       
        protected Window1 MainWindow
        {
            get { return Window1.GetInstance(); }
        }

        protected NetworkFileUploader NetworkFileUploader { get; set; }
        protected PresentationScheduler PublishPresentationScheduler { get; set; }
        protected List<ScheduledPresentation> PublishScheduledPresentations { get; set; }
        protected bool SimpleNetworkingEnabled { get; set; }
        protected bool StandalonePublish { get; set; }
        protected bool PublishALROVIKSetup { get; set; }
        protected bool PublishStandaloneSetup { get; set; }
        protected bool PublishToUSBUpdate { get; set; }
        protected bool PublishUSBFWUpdate { get; set; }
        protected Package PublishPackage { get; set; }
        protected Dictionary<string, object> PublishFilesAddedToPackage { get; set; } // use dictionary for access time - don't have to iterate
        protected string TmpFolder { get; set; }
        protected List<string> ScriptPluginFiles { get; set; }
        protected List<string> VideoModePluginFiles { get; set; }
        protected List<string> ParserPluginFiles { get; set; }
        protected int ProgressPercentageOfFileUploaded { get; set; }
        protected bool ContinuePublish { get; set; }
        //  protected variables to handler the progress bar UI
        protected int ProgressCounter { get; set; }
        protected PublishProgress PublishProgress { get; set; }
        protected int ProgressNumFiles { get; set; }
        // autoplay variables
        protected string PublishCustomAutorunFile { get; set; }
        protected Dictionary<string, string> PublishAutoplayFilesToCopy { get; set; }
        // files to publish
        protected List<FileSpec> PublishFilesToCopy { get; set; }
        protected int PublishNumberOfFilesToCopy { get; set; }
        protected bool PerformFileCopyCompletedSuccessfully { get; set; }
        protected string PublishFolder { get; set; }
        protected string PublishFileName { get; set; }
        protected string PublishTarget { get; set; }
        protected Dictionary<string, Sign> PublishSigns { get; set; }
        protected Dictionary<string, Hashtable> PublishPresentationDependencyList { get; set; }
        protected Dictionary<string, Dictionary<string, FenmeTecDownloadItem>> PublishFilesInSyncSpec { get; set; }
        protected Dictionary<string, FileToPublish> PublishAllFilesToCopy { get; set; }
        protected PublishFirmware.FirmwareUpdateType PublishFirmwareType { get; set; }
        protected Dictionary<string, PublishFirmware> PublishFirmwareDict { get; set; }

        public Publisher()
        {
            PublishScheduledPresentations = null;
            SimpleNetworkingEnabled = false;
            StandalonePublish = false;
            PublishPackage = null;
            PublishFilesAddedToPackage = new Dictionary<string, object>();
            TmpFolder = string.Empty;
            PublishToUSBUpdate = false;
            PublishUSBFWUpdate = false;
            ScriptPluginFiles = new List<string>();
            VideoModePluginFiles = new List<string>();
            ParserPluginFiles = new List<string>();
            NetworkFileUploader = null;
            ProgressPercentageOfFileUploaded = 0;
            PublishSigns = new Dictionary<string, Sign>();
            PublishPresentationDependencyList = new Dictionary<string, Hashtable>();
            PublishFilesInSyncSpec = new Dictionary<string, Dictionary<string, FenmeTecDownloadItem>>();
            PublishAllFilesToCopy = new Dictionary<string, FileToPublish>();
            PublishCustomAutorunFile = string.Empty;
            PublishAutoplayFilesToCopy = new Dictionary<string, string>();
            PublishFirmwareDict = new Dictionary<string, PublishFirmware>();
        }

        public delegate void MyDelegateType();
        public delegate void InitializeProgressDeleteType();
        public void InitializeProgress()
        {
            InitializeProgressDeleteType initializeProgressDelete = delegate
            {
                ProgressCounter = -1;
                ProgressPercentageOfFileUploaded = 0;
                PublishProgress.Maximum = 100;
                
            };

            MainWindow.Dispatcher.BeginInvoke(initializeProgressDelete, DispatcherPriority.Normal);
        }

        public void UpdateProgress(bool showFileCounter)
        {
            MyDelegateType progressDelegate = delegate
            {

                ProgressPercentageOfFileUploaded = 0;
                ProgressCounter++;
                var progress = BrightAuthorUtils.GetLocalizedString("PublishWritingFile");
                if (showFileCounter)
                {
                    PublishProgress.UpdateLabel(progress + " (" + (ProgressCounter + 1) +
                                                " of " + ProgressNumFiles + ")");
                }
                else
                {
                    PublishProgress.UpdateLabel(progress);
                }

                PublishProgress.UpdateText(Path.GetFileName(PublishFileName));
                PublishProgress.Value = 0;
            };

            MainWindow.Dispatcher.BeginInvoke(progressDelegate, DispatcherPriority.Normal);
        }

        private void UpdateProgressFraction()
        {
            if (PublishProgress == null)
                return;

            MyDelegateType updateProgressDelegate = delegate
                        {
                            PublishProgress.UpdateText(Path.GetFileName(PublishFileName));
                PublishProgress.Value = ProgressPercentageOfFileUploaded;
            };

            MainWindow.Dispatcher.BeginInvoke(updateProgressDelegate, DispatcherPriority.Normal);
        }

        public void UpdateProgressPercentage(int chunkNumber, int numChunks)
        {
            if (PublishProgress == null)
                return;

            if (numChunks > 0)
            {
                ProgressPercentageOfFileUploaded = (int)(((double)chunkNumber / numChunks) * 100);
                UpdateProgressFraction();
            }
        }

        public void UpdateProgressHeader(string header)
        {
            MyDelegateType updateProgressHeaderDelegate = delegate
            {
                PublishProgress.UpdateLabel(header);
             };

            MainWindow.Dispatcher.BeginInvoke(updateProgressHeaderDelegate, DispatcherPriority.Normal);
        }

        public void UpdateProgressPercentage(string fileName, int chunkNumber, int numChunks)
        {
            PublishFileName = fileName;

            if (PublishProgress == null)
                return;

            if (numChunks > 0)
            {
                ProgressPercentageOfFileUploaded = (int)(((double)chunkNumber / numChunks) * 100);
                UpdateProgressFraction();
            }
        }

        public void SignalCompletion()
        {
            MyDelegateType signalCompletionDelegate = delegate
            {
                PublishProgress.SignalCompletion();
            };

            MainWindow.Dispatcher.BeginInvoke(signalCompletionDelegate, DispatcherPriority.Normal);
        }

        public void CloseDialog(bool success)
        {
            try
            {
                if (PublishProgress == null)
                    return;

                MyDelegateType closeDialogDelegate = delegate
                                                                      {
                    PublishProgress.CloseDialog(success);
                };

                MainWindow.Dispatcher.BeginInvoke(closeDialogDelegate, DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        public bool CancelFileUpload()
        {
            return !ContinuePublish;
        }

        public void UpdateXCopyProgress(double bytesTransferred, double totalBytes)
        {
            double percentCompleted = bytesTransferred / totalBytes * 100;
            UpdateProgressPercentage((int)percentCompleted, 100);
        }

        public static string GetCustomAutorunVersion(string autorunPath, out int customAutorunVersion)
        {
            string customAutorunVersionText = "";
            customAutorunVersion = -1;  // invalid version
            StreamReader streamReader = null;
            try
            {
                streamReader = File.OpenText(autorunPath);
                string currentLine;
                while ((currentLine = streamReader.ReadLine()) != null)
                {
                    string trimmedLine = currentLine.Trim();
                    if (trimmedLine.StartsWith("customAutorunVersion$"))
                    {
                        int firstQuotePosition = trimmedLine.IndexOf('"');
                        if (firstQuotePosition < 0)
                        {
                            return "";
                        }
                        int secondQuotePosition = trimmedLine.LastIndexOf('"');
                        if (secondQuotePosition < 0)
                        {
                            return "";
                        }
                        if (secondQuotePosition - firstQuotePosition - 1 <= 0)
                        {
                            return "";
                        }
                        customAutorunVersionText = trimmedLine.Substring(firstQuotePosition + 1, secondQuotePosition - firstQuotePosition - 1);
                        string[] v = customAutorunVersionText.Split('.');
                        if (v.Length != 3)
                        {
                            return "";
                        }
                        int major = 0;
                        int minor = 0;
                        int build = 0;
                        if (!int.TryParse(v[0], out major) || !int.TryParse(v[1], out minor) || !int.TryParse(v[2], out build))
                        {
                            break;
                        }
                        else
                        {
                            customAutorunVersion = major * 256 * 256 + minor * 256 + build;
                            break;
                        }
                    }
                }
                streamReader.Close();
            }
            catch (Exception e)
            {
                if (streamReader != null)
                    streamReader.Close();

                Trace.WriteLine("Exception in GetCustomAutorunVersion");
                Trace.WriteLine(e.ToString());
            }
            return customAutorunVersionText;
        }

        protected string GetPoolFilePath(string startDir, string sha1, bool createDirectories)
        {
            string path = startDir;
            string relativePath = string.Empty;
            // we're using the last 2 digits of the sha1 for organizing the pool
            int max = 2;
            if (sha1.Length >= 2)
            {
                int i = 0;
                string[] subDirs = new string[max];
                while (max > 0)
                {
                    subDirs[i] = sha1.Substring(sha1.Length - max--, 1);
                    if (createDirectories)
                    {
                        path = Path.Combine(path, subDirs[i]);
                        if (!Directory.Exists(path))
                            Directory.CreateDirectory(path);
                    }
                    i++;
                }

                foreach (string s in subDirs) 
                    relativePath += s + "/";
            }

            return relativePath;
        }

        // this function publishes a script called autoplugins that just contains include statements for all the plugins we found
        protected string PublishAutoPluginScript(string publishFolder)
        {
            string autoPluginScriptPath = Path.Combine(publishFolder, "autoplugins.brs");

            try
            {
                using (StreamWriter resourcesTxt = new StreamWriter(autoPluginScriptPath, false, System.Text.Encoding.UTF8))
                {
                    resourcesTxt.WriteLine("' Do not edit this script - it is created programmatically and any changes you make will be overwritten the next time you publish a schedule.");
                    foreach (string file in ScriptPluginFiles)
                    {
                        resourcesTxt.WriteLine("Library \"" + Path.GetFileName(file) + "\"");
                    }
                    foreach (string file in VideoModePluginFiles)
                    {
                        resourcesTxt.WriteLine("Library \"" + Path.GetFileName(file) + "\"");
                    }
                    foreach (string file in ParserPluginFiles)
                    {
                        resourcesTxt.WriteLine("Library \"" + Path.GetFileName(file) + "\"");
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in Publisher.PublishAutoPluginScript writing resources.txt to " + PublishFolder);
                Trace.WriteLine(e.ToString());
                string message = String.Format(BrightAuthorUtils.GetLocalizedString("ErrorPublishingAutoPlugins"), PublishFolder);
                string caption = BrightAuthorUtils.GetLocalizedString("PublishError");
                MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return autoPluginScriptPath;
        }

        public static void GetPublishFirmwareUpdateVersion(PublishFirmware publishFirmware, out string firmwareUpdateVersion)
        {
            firmwareUpdateVersion = "0";
            string firmwareUpdateSource = publishFirmware.FirmwareUpdateSource;
            if ((firmwareUpdateSource == "production") ||
                (firmwareUpdateSource == "beta") ||
                (firmwareUpdateSource == "compatible") ||
                (firmwareUpdateSource == "existing") ||
                (firmwareUpdateSource == "specific"))
            {
                if (firmwareUpdateSource == "production")
                {
                    firmwareUpdateVersion = publishFirmware.ProductionVersion;
                }
                else if (firmwareUpdateSource == "beta")
                {
                    firmwareUpdateVersion = publishFirmware.BetaVersion;
                }
                else if (firmwareUpdateSource == "existing")
                {
                    firmwareUpdateVersion = publishFirmware.ExistingVersion;
                }
                else if (firmwareUpdateSource == "specific")
                {
                    firmwareUpdateVersion = publishFirmware.FirmwareUpdateVersion;
                }
                else
                {
                    firmwareUpdateVersion = publishFirmware.CompatibleVersion;
                }
            }
        }

        // recursive routine, starts with all the presentations and adds their dependent presentations until the full dependency tree is created
        // if it finds a presentation that has already been added to the presentation list it terminates the recursion for that path
        // the routine uses the presentation path to locate the BPF files of cross-linked presentations
        // by using the path, files located in subfolders of the main presentation folder can be located
        protected bool CalculatePresentationUploadDependencies(string presentationName, Dictionary<string, string> presentationsToPublish)
        {
            Hashtable presentationDependencies = new Hashtable(new PresentationDependencyComparer());

            string presentationFilePath = MainWindow._signFileName;
            presentationsToPublish.Add(presentationName, presentationFilePath);
            return CalculatePresentationDependencies(presentationName, presentationFilePath, presentationDependencies, presentationsToPublish, PublishPresentationDependencyList, PublishSigns);
        }

        private bool CalculatePresentationDependencies(string presentationName, string presentationFilePath,
                                                       Hashtable presentationDependencies,
                                                       Dictionary<string, string> presentationsToPublish,
                                                       Dictionary<string, Hashtable> presentationDependencyList, Dictionary<string, Sign> signsToPublish)
        {
            PresentationOpenResult presentationOpenResult = new PresentationOpenResult
                                                                {
                                                                    PresentationOpenStatus = BrightAuthorUtils.PresentationOpenStatus.NoError,
                                                                    PresentationOpenUserData = string.Empty
                                                                };
            Sign linkedSign = BrightAuthorUtils.ReadBSPFile(presentationFilePath, ref presentationOpenResult);
            if (presentationOpenResult.PresentationOpenStatus != BrightAuthorUtils.PresentationOpenStatus.NoError)
            {
                BrightAuthorUtils.DisplayReadError(presentationOpenResult, presentationFilePath);
                return false;
            }

            signsToPublish[presentationName] = linkedSign;

            foreach (KeyValuePair<string, PresentationIdentifier> kvp in linkedSign.PresentationIdentifierSet.PresentationIdentifiers)
            {
                PresentationIdentifier pid = kvp.Value;
                string pFilePath = pid.Path;

                string pName = Path.GetFileName(pFilePath);
                if (AddLinkedPresentation(presentationName, pName, pFilePath, presentationDependencies, presentationsToPublish, presentationDependencyList))
                {
                    if (!CalculatePresentationDependencies(pName, pFilePath, presentationDependencies,
                                                           presentationsToPublish, presentationDependencyList, signsToPublish))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool AddLinkedPresentation(string presentationName, string linkedPresentationName,string linkedPresentationFilePath, Hashtable presentationDependencies, Dictionary<string, string> presentationsToPublish, Dictionary<string, Hashtable> presentationDependencyList)
        {
            if (!linkedPresentationName.EndsWith(".bpf"))
                linkedPresentationName += ".bpf";

            PresentationDependency presentationDependency = new PresentationDependency { Presentation = presentationName, DependentPresentation = linkedPresentationName};
            if (!presentationDependencies.ContainsKey(presentationDependency))
            {
                presentationDependencies.Add(presentationDependency, null);
                Hashtable htTemp;
                if (presentationDependencyList.ContainsKey(presentationName))
                {
                    htTemp = presentationDependencyList[presentationName];
                }
                else
                {
                    htTemp = new Hashtable();
                }
                if (!htTemp.ContainsKey(linkedPresentationName))
                {
                    htTemp.Add(linkedPresentationName, null);
                }

                presentationDependencyList[presentationName] = htTemp;
            }

            if (!presentationsToPublish.ContainsKey(linkedPresentationName))
            {
                if (!File.Exists(linkedPresentationFilePath))
                {
                    throw new ArgumentException(linkedPresentationFilePath);
                }
                else
                {
                    presentationsToPublish.Add(linkedPresentationName, linkedPresentationFilePath);
                    return true;
                }
            }

            return false;
        }

        public static bool GetLinkedPresentations(string presentationFilePath, Dictionary<string, string> presentationsToPublish, bool failOnMissingPresentation)
        {
            PresentationOpenResult presentationOpenResult = new PresentationOpenResult
            {
                PresentationOpenStatus = BrightAuthorUtils.PresentationOpenStatus.NoError,
                PresentationOpenUserData = string.Empty
            };
            Sign linkedSign = BrightAuthorUtils.ReadBSPFile(presentationFilePath, ref presentationOpenResult);
            if (presentationOpenResult.PresentationOpenStatus != BrightAuthorUtils.PresentationOpenStatus.NoError)
            {
                BrightAuthorUtils.DisplayReadError(presentationOpenResult, presentationFilePath);
                return false;
            }

            foreach (KeyValuePair<string, PresentationIdentifier> kvp in linkedSign.PresentationIdentifierSet.PresentationIdentifiers)
            {
                PresentationIdentifier pid = kvp.Value;
                string pFilePath = pid.Path;
                string pName = Path.GetFileName(pFilePath);

                if (!presentationsToPublish.ContainsKey(pName))
                {
                    if (!File.Exists(pFilePath))
                    {
                        if (failOnMissingPresentation)
                        {
                            throw new ArgumentException(pFilePath);
                        }
                    }
                    else
                    {
                        presentationsToPublish.Add(pName, pFilePath);
                        GetLinkedPresentations(pFilePath, presentationsToPublish, failOnMissingPresentation);
                    }
                }
            }

            return true;
        }

        // HTML Sites
        // picks up all files in the web page's folder and its subfolders

        protected bool GetHTMLContent(HTMLPublishSite htmlSite, bool checkFileCount)
        {
            bool okFlag = true;
            int fileCount = 0;
            string relativeUrl = string.Empty;

            string webFile = htmlSite.FilePath;
            string webFilePath = Path.GetDirectoryName(webFile);

            // recursively get the parent folder + all files in subfolders
            string[] htmlFilesList = Directory.GetFiles(webFilePath, "*", SearchOption.AllDirectories); ;
            foreach (string currentFile in htmlFilesList)
            {
                FileInfo fileInfo = new FileInfo(currentFile);
                if (fileInfo.Length > 0)
                {
                    string relativePath = currentFile;
                    if (currentFile.StartsWith(webFilePath))
                    {
                        relativePath = currentFile.Substring(webFilePath.Length);
                        while (relativePath.StartsWith("\\"))
                        {
                            relativePath = relativePath.Substring(1);
                        }
                    }

                    relativePath = relativePath.Replace("\\", "/");

                    relativeUrl = htmlSite.SiteName + "-" + relativePath; 
                    fileCount++;
                    if (!PublishAllFilesToCopy.ContainsKey(relativeUrl))
                    {
                        PublishAllFilesToCopy.Add(relativeUrl, new HtmlFileToPublish()
                                                 {
                                                     IsMainWebPage = currentFile == webFile,
                                                     SiteName = htmlSite.SiteName,
                                                     FileName = Path.GetFileName(currentFile),
                                                     FilePath = currentFile,
                                                     RelativeUrl = relativePath
                                                 });
                    }
                }
            }

            if (checkFileCount && (fileCount > 200))
            {
                MessageBoxResult msgBoxResult = MessageBox.Show(
                    string.Format(BrightAuthorUtils.GetLocalizedString("HtmlNumberOfFiles"), htmlSite.SiteName,
                                  fileCount.ToString()), "BrightAuthor", System.Windows.MessageBoxButton.YesNoCancel,
                    System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.No);
                okFlag = (msgBoxResult == MessageBoxResult.Yes);
            }

            return okFlag;
        }

        protected bool VerifyHTMLSites(Dictionary<string, string> presentationsToPublish)
        {
            List<HTMLPublishSite> htmlPublishSites = new List<HTMLPublishSite>();

            foreach (KeyValuePair<string, Sign> presentation in PublishSigns)
            {
                Sign linkedSign = presentation.Value;
                if (!presentationsToPublish.ContainsKey(presentation.Key))
                {
                    return true;
                }

                linkedSign.GetLocalHTMLSites(htmlPublishSites);

                foreach (HTMLPublishSite htmlSite in htmlPublishSites)
                {
                    if (!GetHTMLContent(htmlSite, true))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        protected List<BASFileSpec> GetBASFileSpecs()
        {
            List<BASFileSpec> basFileSpecs = new List<BASFileSpec>();
            string appServerRootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www", "FenmeTecApplicationServer");
            foreach (string filePath in Directory.GetFiles(appServerRootPath, "*", SearchOption.AllDirectories))
            {
                string parentDirName = Directory.GetParent(filePath).Name;
                string n = Path.GetFileName(filePath);
                if (parentDirName != "FenmeTecApplicationServer")
                {
                    n = parentDirName + "/" + n;
                }
                BASFileSpec fs = new BASFileSpec
                    {
                        FilePath = filePath,
                        FileName = n
                    };
                basFileSpecs.Add(fs);
            }
            return basFileSpecs;
        }
    }
    public class PublishFile
    {
        public string FileName { get; set; }
        public string FileNameWithoutSuffix { get; set; }
        public string FilePath { get; set; }
        public bool FileIsLocal { get; set; }
        bool _forceContentTypeOther = false;
        public bool ForceContentTypeOther { get { return _forceContentTypeOther; } set { _forceContentTypeOther = value; } } // force content type to other
    }
    //
    //  HTMLPublishSite contains the sitename and absolute file path
    //
    public class HTMLPublishSite
    {
        public string SiteName { get; set; }
        public string FilePath { get; set; }
    }
}
