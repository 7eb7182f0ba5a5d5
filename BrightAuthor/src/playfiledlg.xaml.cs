/*
 * Edits one play-file state in a modal window: a table of entries that each map a key to a media
 * file and carry an event label and export flag, plus the state name, notes, default media, slide
 * transition, content source (local files or a live data feed), user variable, and entry and exit
 * command lists. The caller sets the public properties after construction, shows the dialog, and
 * reads them back once DialogResult is true. The table lives in _fileTableEntryList, which is
 * bound to the list view and changed by the add, insert, delete, move, browse and CSV import
 * handlers. ErrorsFound is the shared validator that OK, Import and Export each run first; it also
 * removes blank rows and copies each key into its event's parameter. The media type given at
 * construction picks the icon, the file filters and remembered directories, whether the
 * display-mode column exists, and which CSV rows are accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Collections.ObjectModel;
using Forms = System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Windows.Documents;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for PlayFileDlg.xaml
	/// </summary>
	public partial class PlayFileDlg : Window
	{
		/// <summary>
		/// Rows shown in lvFilesTable, in the order the move and insert handlers keep. The
		/// FilesTable property copies them to and from a dictionary keyed by Key.
		/// </summary>
		private ObservableCollection<FileTableEntry> _fileTableEntryList = new ObservableCollection<FileTableEntry>();
		private PlayFilePlaylistItem _playFilePlaylistItem = null;
		/// <summary>
		/// Saved window position and size. It is loaded from settings in the constructor and
		/// refreshed from the live window on each accepted tab change.
		/// </summary>
		private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
		/// <summary>
		/// Compared exactly against "image", "video" and "audio" everywhere except the icon choice,
		/// which treats any other value as video.
		/// </summary>
		private string _mediaType = null;
		/// <summary>
		/// Maps a row's key to that row's move-up button, registered when the button loads, so
		/// enablement can be reset by position. Rows that share a key share one slot, and the last
		/// button loaded wins.
		/// </summary>
		private Dictionary<string, Button> _moveButtonsUp = new Dictionary<string, Button>();
		private Dictionary<string, Button> _moveButtonsDown = new Dictionary<string, Button>();
        /// <summary>
        /// Set only from the default-media browse handler, as the file name part of the chosen
        /// path; ErrorsFound never checks it.
        /// </summary>
        private string _defaultMediaFileName = String.Empty;
		/// <summary>
		/// Tab index last accepted by tc_SelectionChanged. It starts at 0, so a repeated selection
		/// of the current tab is ignored.
		/// </summary>
		private int _lastSelectedTabIndex;

		public PlayFileDlg(string mediaType, PlayFilePlaylistItem playFilePlaylistItem)
		{
			_mediaType = mediaType;
			_playFilePlaylistItem = playFilePlaylistItem;

			InitializeComponent();

			// The stored rectangle is applied before the window is first shown.
			_dialogTargetLocation.Initialize(Properties.Settings.Default.PlayFileDlgRect);
			_dialogTargetLocation.InitializeDialogPositionAndSize(this);

			Image img = null;
			try
			{
				// Any type other than "image" or "audio", including null, gets the video icon.
				// Only the image type reveals the slide-transition label and combo box.
				if (mediaType == "video" || (mediaType != "image" && mediaType != "audio"))
				{
					img = (Image)Application.Current.FindResource("icon_mediaLarge_videoList");
				}
				else if (mediaType == "image")
				{
					img = (Image)Application.Current.FindResource("icon_mediaLarge_imageList");

					tbSlideTransition.Visibility = Visibility.Visible;
					cbSlideTransition.Visibility = Visibility.Visible;
				}
				else if (mediaType == "audio")
				{
					img = (Image)Application.Current.FindResource("icon_mediaLarge_audioList");
				}
			}
			catch(Exception ex)
			{
				// A failed resource lookup is shown and traced, but construction goes on with img
				// still null.
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
				System.Diagnostics.Trace.WriteLine("Exception in AddPlayFileDlg.xaml.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
			}

			imgMedia.Source = img.Source;

			// Column 6 holds the per-row display-mode combo box. It is removed for non-video types
			// before InitializeColumnHeaders runs, which labels index 6 only if that column is
			// still there.
			if (_mediaType != "video")
				filesTableGridView.Columns.RemoveAt(6);

			// setup lvFilesTable
			lvFilesTable.ItemsSource = _fileTableEntryList;
			// Headers and both combo boxes are filled here because they depend on localized
			// strings and the current sign, not on the XAML.
			InitializeColumnHeaders();
			BuildLiveDataFeedNamesComboBox();
			BuildUserVariablesComboBox();
		}

		/// <summary>
		/// Sets localized headers by fixed column index, so it relies on the column order in the
		/// XAML. Columns 0 and 5 keep their XAML headers. Column 3 gets a TextBlock so the app name
		/// can be shown in italics.
		/// </summary>
		private void InitializeColumnHeaders()
		{
			// Labels
			filesTableGridView.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("Key");
			filesTableGridView.Columns[2].Header = BrightAuthorUtils.GetLocalizedString("ColumnLabel");

			{
				var txtBlock = new TextBlock();
				txtBlock.Inlines.Add(BrightAuthorUtils.GetLocalizedString("ShowIn") + " ");
				txtBlock.Inlines.Add(new Italic(new Run("FenmeTec App")));
				filesTableGridView.Columns[3].Header = txtBlock;
			}

			filesTableGridView.Columns[4].Header = BrightAuthorUtils.GetLocalizedString("FilePath");

			// More than six columns remain only for video, because the constructor removes column
			// 6 for every other type.
			if (filesTableGridView.Columns.Count > 6)
				filesTableGridView.Columns[6].Header = BrightAuthorUtils.GetLocalizedString("DisplayMode");
			// End Labels
		}

		/// <summary>
		/// The dialog closes only when the table checks pass and the entry command control
		/// validates. A failure leaves the dialog open, with the error already shown by the check
		/// that failed.
		/// </summary>
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if (ErrorsFound())
				return;

			if (!this.fenmeTecEntryCommands.Validate())
				return;

			DialogResult = true;
		}

		/// <summary>
		/// Returns true after showing the first error it finds. It checks the state name, then the
		/// default media, then each row in this order: key, file path, case-insensitive duplicate
		/// key, label. After that it checks each label against the sign-wide label map. It changes
		/// the table even when it succeeds: fully blank rows are removed and each row's event
		/// parameter is overwritten with its key.
		/// </summary>
		private bool ErrorsFound()
		{
			// StateName must be specified.
			if (this.StateName.Length == 0)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				this.txtBoxStateName.Focus();
				return true;
			}

			// A default media file must be specified.
			if (UseDefaultMedia && string.IsNullOrEmpty(txtBoxDefaultMediaFilePath.Text))
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DefaultMediaPathNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				this.btnBrowseForDefaultMedia.Focus();
				return true;
			}

			var keys = new Dictionary<string, string>();
			var forDeletion = new List<FileTableEntry>();

			foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
			{
				string key = fileTableEntry.Key;

				// Handle the edge case where the user clicks the Add button followed by the Ok button
				if ((key.Length == 0) && (fileTableEntry.UDPEvent.Label == string.Empty) && (fileTableEntry.FilePath == string.Empty))
				{
					// Rows are collected here and removed after the loop, because removing from a
					// collection while enumerating it throws.
					forDeletion.Add(fileTableEntry);
					continue;
				}

				if (key.Length == 0)
				{
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("KeyNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
					return true;
				}

				if (fileTableEntry.FilePath.Length == 0)
				{
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FileNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
					return true;
				}

				// Keys are compared lower-cased, so "Intro" and "intro" are rejected as
				// duplicates.
				if (keys.ContainsKey(key.ToLower()))
				{
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DuplicateKeys"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
					return true;
				}

				keys.Add(key.ToLower(), key);

				// The label can never be empty.
				if (fileTableEntry.UDPEvent.Label == string.Empty)
				{
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LabelCantBeBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
					return true;
				}

				// The parameter should always match the key
				fileTableEntry.UDPEvent.Parameter = fileTableEntry.Key;
			}

			// remove the empty entries before saving
			foreach (FileTableEntry fileTableEntry in forDeletion)
			{
				_fileTableEntryList.Remove(fileTableEntry);
			}

			// Label-to-parameter map for the current sign. Each row's label must map to that row's
			// own key. Labels are added as the loop goes, so two rows in this table with the same
			// label but different keys also conflict. Example: if "Go" maps to "k1", a row with
			// key "k2" and label "Go" shows UDPEventsLabelIsAlreadyUsed.
			Dictionary<string, string> xmlUDPEventsLabelParameterDictionary = BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(Sign.CurrentSign, (PlayFilePlaylistItem)null, (PlayFilePlaylistItem)null);

			// Include labels from this state
			foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
			{
				if (xmlUDPEventsLabelParameterDictionary.ContainsKey(fileTableEntry.UDPEvent.Label))
				{
					// If the Label is already used with a different key show an error
					if (xmlUDPEventsLabelParameterDictionary[fileTableEntry.UDPEvent.Label] != fileTableEntry.Key)
					{
						MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("UDPEventsLabelIsAlreadyUsed"), fileTableEntry.UDPEvent.Label), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
						return true;
					}
				}
				else
				{
					xmlUDPEventsLabelParameterDictionary.Add(fileTableEntry.UDPEvent.Label, fileTableEntry.Key);
				}
			}

			return false;
		}

		public string Notes
		{
			get
			{
				return (txtBoxNotes.Text);
			}

			set
			{
				txtBoxNotes.Text = value;
			}
		}

		/// <summary>
		/// Passes straight through to the entry command control; the exit property below does the
		/// same for the exit control.
		/// </summary>
		public List<FenmeTecCmd> FenmeTecEntryCmds
		{
			get
			{
				return this.fenmeTecEntryCommands.FenmeTecCmds;
			}

			set
			{
				this.fenmeTecEntryCommands.FenmeTecCmds = value;
			}
		}

		public List<FenmeTecCmd> FenmeTecExitCmds
		{
			get
			{
				return this.fenmeTecExitCommands.FenmeTecCmds;
			}

			set
			{
				this.fenmeTecExitCommands.FenmeTecCmds = value;
			}
		}

		/// <summary>
		/// Runs ErrorsFound first, so the table is clean before rows are added. It then reads a CSV
		/// whose lines are key,path,file[,display mode[,label[,export]]]. Each accepted line
		/// appends a row. Per-line problems are shown one at a time and that line is skipped. Label
		/// conflicts are gathered and reported once at the end. A key already in the table asks
		/// whether to replace the existing row.
		/// </summary>
		private void btnImport_Click(object sender, RoutedEventArgs e)
		{
			if (ErrorsFound())
				return;

			// Key-to-row lookup of the current table, compared with exact case. Duplicates are
			// only traced, because ErrorsFound has just rejected duplicate keys.
			Dictionary<string, FileTableEntry> dict = new Dictionary<string, FileTableEntry>();

			foreach (FileTableEntry entry in _fileTableEntryList)
			{
				string key = entry.Key;
				if (dict.ContainsKey(key))
				{
					System.Diagnostics.Trace.WriteLine("Duplicate key found when launching import - key = " + key);
				}
				else
				{
					dict.Add(key, entry);
				}
			}

			Forms.OpenFileDialog openFileDialog = new Forms.OpenFileDialog();
			openFileDialog.Filter = "CSV Files (*.csv)|*.csv";
			openFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.CSV);
			if (openFileDialog.ShowDialog() == Forms.DialogResult.OK)
			{
				// save off the chosen directory
				BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.CSV, Path.GetDirectoryName(openFileDialog.FileName));

				// Label-to-parameter map for the sign, built with this playlist item. The loops
				// below add this table's labels to it so that imported lines are checked against
				// them too.
				Dictionary<string, string> xmlUDPEventsLabelParameterDictionary = BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(Sign.CurrentSign, (ZonePlaylist)null, _playFilePlaylistItem);

				List<string> labelsToAdd = new List<string>();

				// Event data for this playlist item. A row whose label is already present has its
				// event attached to that data. A row with a new label gets a fresh data entry, and
				// those entries are appended only after the loop.
				ObservableCollection<UDPEventData> playFileUDPEventData = BrightAuthorUtils.GetUDPEventData(_playFilePlaylistItem);
				ObservableCollection<UDPEventData> newUDPEventData = new ObservableCollection<UDPEventData>();

				foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
				{
					bool found = false;
					foreach (UDPEventData udpEventData in playFileUDPEventData)
					{
						if (fileTableEntry.UDPEvent.Label == udpEventData.Label)
						{
							if (!udpEventData.UDPEvents.Contains(fileTableEntry.UDPEvent))
								udpEventData.UDPEvents.Add(fileTableEntry.UDPEvent);
							found = true;
							break;
						}
					}

					if (found == false)
					{
						// We need to make an entry
						UDPEventData udpEventData = new UDPEventData();
						udpEventData.Parameter = fileTableEntry.Key;
						udpEventData.Label = fileTableEntry.UDPEvent.Label;
						udpEventData.Export = fileTableEntry.UDPEvent.Export;
						udpEventData.UDPEvents = new List<UDPEvent>();

						newUDPEventData.Add(udpEventData);
					}
				}

				foreach (UDPEventData udpEventData in newUDPEventData)
				{
					playFileUDPEventData.Add(udpEventData);
					// A label that is already in the sign-wide map keeps its existing entry.
					if (!xmlUDPEventsLabelParameterDictionary.ContainsKey(udpEventData.Label))
						xmlUDPEventsLabelParameterDictionary.Add(udpEventData.Label, udpEventData.Parameter);
				}

				try
				{
					StreamReader sr = File.OpenText(openFileDialog.FileName);
					string line = null;
					List<int> conflictLineNumbers = new List<int>();
					// One-based and incremented for every line, including malformed or rejected
					// ones, so reported numbers match the file.
					int lineNumber = 1;
					List<UDPEvent> sameLabelSameParameterWithDifferentExport = new List<UDPEvent>();

					while ((line = sr.ReadLine()) != null)
					{
						// Plain comma split with no quoting, so a comma inside a path shifts every
						// later field. Example: "k1,C:\media,clip.mp4" gives key k1, path
						// C:\media, file clip.mp4, display mode 2d, label k1 and export true.
						string[] tokens = line.Split(',');
						int count = tokens.Length;
						// A line with fewer than three fields shows a message and is skipped, but
						// reading continues with the next line.
						if (count < 3)
						{
							MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PlayFileImproperlyFormattedTable"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
						}
						else
						{
							bool validToProceed = true;
							string newKey = tokens[0];
							string path = tokens[1];
							string fileName = tokens[2];
							// Lower-cased, so "3D Side-by-Side" in the file matches the spellings
							// checked below.
							string displayMode = "2d";

							if (count > 3 && !string.IsNullOrEmpty(tokens[3]))
								displayMode = tokens[3].ToLower();

							string newValue = string.Empty;
							string exportValue = String.Empty;

							if (count > 4)
								newValue = tokens[4];

							if (count > 5)
								exportValue = tokens[5];

							// Figure out what type of media it is
							string fileType = string.Empty;
							// The file's type must match this dialog's media type. For example, an
							// .mp3 line in a video dialog shows PlayFileInvalidFileType and is
							// skipped.
							if (BrightAuthorUtils.IsImageFile(fileName) && _mediaType == "image")
							{
								fileType = "image";
							}
							else if (BrightAuthorUtils.IsVideoFile(fileName) && _mediaType == "video")
							{
								fileType = "video";
								// Only three display modes are accepted for video. They are stored
								// as the codes 2D, 3DSBS and 3DTOB, which the display-mode combo
								// box and the export handler also use.
								if (displayMode != "2d" && displayMode != "3d top-over-bottom" && displayMode != "3d side-by-side")
								{
									MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("PlayFileInvalidVideoFormat"),displayMode), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
									validToProceed = false;
								}
								else
								{
									switch (displayMode)
									{
										case "3d side-by-side":
											displayMode = "3DSBS";
											break;
										case "3d top-over-bottom":
											displayMode = "3DTOB";
											break;
										default:
											displayMode = "2D";
											break;
									} // end switch()
								}
							}
							else if (BrightAuthorUtils.IsAudioFile(fileName) && _mediaType == "audio")
							{
								fileType = "audio";
							}
							else
							{
								MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("PlayFileInvalidFileType"),fileName), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
								validToProceed = false;
							}

							if (validToProceed)
							{
								// The path and file fields are joined, and the result must exist
								// on disk before any other check runs.
								string testFilePath = System.IO.Path.Combine(path, fileName);
								if (File.Exists(testFilePath) == false)
								{
									MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("PlayFileFileNotFound"), testFilePath), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
								}
								else
								{
									// Check to make sure it is a legal media file
									bool doShowMessage;
									string messageText;
									bool useArchivedMediaUrl;
									string archivedMediaUrl;
									bool repairMediaNeeded;
									// MediaLegal decides acceptance. On false, an optional error
									// is shown and the line is dropped. On true, an optional
									// warning is shown and the path may be replaced by an archived
									// URL.
									if (BrightAuthorUtils.MediaLegal(Window1.GetInstance().GetContentEditor().CurrentZone, testFilePath, out doShowMessage, out messageText, out useArchivedMediaUrl, out archivedMediaUrl, false, out repairMediaNeeded) == false)
									{
										if (doShowMessage == true)
											MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
									}
									else
									{
										if (doShowMessage == true)
											MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);

										if (useArchivedMediaUrl == true)
											testFilePath = archivedMediaUrl;
		
										bool commitNewValue = true;
										// A missing or empty label field makes the label equal to
										// the key.
										if (newValue == string.Empty)
											newValue = newKey;

										bool exportForThisFile = true;
										// Only the literal "false" (in any case) turns export off;
										// any other value, including "no", leaves it on.
										if (exportValue != string.Empty && exportValue.ToLower() == "false")
											exportForThisFile = false;

										UDPEvent newEvent = new UDPEvent()
										{
											Parameter = newKey,
											Label = newValue,
											Export = exportForThisFile
										};

										// Only one conflict branch runs. A key already in the
										// table is handled first. Otherwise a label already mapped
										// to a different key is a conflict, and a label mapped to
										// the same key is checked for a different export flag.
										// Otherwise a label already used by an earlier line of
										// this file is a conflict.
										if (dict.ContainsKey(newKey) == true)
										{
											FileTableEntry currentEntry = dict[newKey];
											string currentFilePath = currentEntry.FilePath;

											if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("PlayFileDuplicateKeyFound"),
												newKey, testFilePath, currentFilePath), BrightAuthorUtils.GetLocalizedString("PlayFileConflict"),
												MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
											{
												// Answering Yes removes the old row and its lookup
												// entry, so the new row can take the same key below.
												_fileTableEntryList.Remove(currentEntry);
												dict.Remove(newKey);
											}
											else
											{
												commitNewValue = false;
											}
										}
										else if (xmlUDPEventsLabelParameterDictionary.ContainsKey(newValue) == true)
										{
											if (xmlUDPEventsLabelParameterDictionary[newValue] != newKey)
											{
												// The line number is only recorded here; all
												// conflicts are shown together after the file is
												// read.
												commitNewValue = false;
												conflictLineNumbers.Add(lineNumber);
											}
											else
											{
												// check the current export values to make sure they aren't different
												foreach (UDPEventData udpEventData in playFileUDPEventData)
												{
													// Only the first event data with this label is
													// checked, because both answers break out. Cancel
													// drops the line. OK keeps it and queues the event
													// so other instances' export flags are updated after
													// the read.
													if (udpEventData.Label == newValue && udpEventData.Export != exportForThisFile)
													{
														string warning = String.Format(BrightAuthorUtils.GetLocalizedString("MultipleUDPEventsChangeExportWarning"), newValue);
														string messageToAsk = BrightAuthorUtils.GetLocalizedString("UDPEventChangeExportDoNotContinue");

														if (MessageBox.Show(warning + messageToAsk, BrightAuthorUtils.GetLocalizedString("Warning"), MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
														{
															commitNewValue = false;
															break;
														}
														else
														{
															sameLabelSameParameterWithDifferentExport.Add(newEvent);
														}

														break;
													}
												}
											}
										}
										else if (labelsToAdd.Contains(newValue) == true)
										{
											// A label used by an earlier line of this same import
											// is a conflict, even though that label was never
											// added to the sign-wide map.
											commitNewValue = false;
											conflictLineNumbers.Add(lineNumber);
										}

										if (commitNewValue == true)
										{
											FileTableEntry newFileTableEntry = new FileTableEntry()
											{
												UDPEvent = newEvent,
												Key = newKey,
												FilePath = testFilePath,
												FileName = fileName,
												VideoDisplayMode = displayMode,
												FileType = fileType
											};

											// The new row is also added to the key lookup and
											// label list, so a later line with the same key or
											// label is caught.
											_fileTableEntryList.Add(newFileTableEntry);
											dict.Add(newKey, newFileTableEntry);
											labelsToAdd.Add(newValue);
										}
									}
								} // MediaLegal  and File.Exists
							} // validToProceed
						}

						lineNumber++;
					} // end while((line = sr.ReadLine()) != null)

					if (conflictLineNumbers.Count > 0)
					{
						string lineString = conflictLineNumbers[0].ToString();
						for (int i=1;i<conflictLineNumbers.Count;i++)
							lineString = lineString + ", " + conflictLineNumbers[i].ToString();

						MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConflictLineNumbers"), lineString), BrightAuthorUtils.GetLocalizedString("PlayFileConflict"), MessageBoxButton.OK, MessageBoxImage.Warning);
					}

					// Update all the other instances if their export fields need to change
					foreach (UDPEvent udpEvent in sameLabelSameParameterWithDifferentExport)
					{
						// Runs after the whole file is read, so every line accepted with a changed
						// export flag is applied once.
						BrightAuthorUtils.UpdateCorrespondingEventsExportValue(udpEvent);
					}

					sr.Close();
				}

				catch (Exception excp)
				{
					// Any exception, such as a failure to open the file, is shown. Rows added
					// before the failure stay in the table.
					MessageBox.Show(excp.Message, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
		}

		public string StateName
		{
			// Trimmed, so a name of only spaces counts as empty in ErrorsFound.
			get { return txtBoxStateName.Text.Trim(); }
			set { txtBoxStateName.Text = value; }
		}

		public bool UseDefaultMedia
		{
			get { return cbUseDefault.IsChecked.Value; }
			set { cbUseDefault.IsChecked = value; }
		}

		public string DefaultMediaFilePath
		{
			get { return txtBoxDefaultMediaFilePath.Text; }
			set { txtBoxDefaultMediaFilePath.Text = value; }
		}

        public string DefaultMediaFileName
        {
            get { return _defaultMediaFileName; }
            set { _defaultMediaFileName = value; }
        }

		/// <summary>
		/// The getter returns new entry objects keyed by Key, but each copy shares the original
		/// event object. It returns an empty dictionary when a data feed is selected instead of
		/// local files. The setter replaces the table with copies whose Key comes from the
		/// dictionary key.
		/// </summary>
		public Dictionary<string, FileTableEntry> FilesTable
		{
			get
			{
				var dict = new Dictionary<string, FileTableEntry>();
				if (this.SpecifyLocalFiles == true)
				{
					foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
					{
                        dict.Add(fileTableEntry.Key, new FileTableEntry()
                            {
                               UDPEvent = fileTableEntry.UDPEvent,
                                Key = fileTableEntry.Key,
							    FilePath = fileTableEntry.FilePath,
							    FileName = fileTableEntry.FileName,
							    VideoDisplayMode = fileTableEntry.VideoDisplayMode,
							    FileType = fileTableEntry.FileType
                            });					
					}
				}

				return (dict);
			}
			set
			{
				_fileTableEntryList.Clear();

				foreach (KeyValuePair<string, FileTableEntry> kvp in value)
				{
					FileTableEntry fileTableEntry = kvp.Value;

                    _fileTableEntryList.Add( new FileTableEntry()
							    {
                                    UDPEvent = fileTableEntry.UDPEvent,
                                    Key = kvp.Key,
                                    FilePath = fileTableEntry.FilePath,
                                    FileName = fileTableEntry.FileName,
                                    VideoDisplayMode = fileTableEntry.VideoDisplayMode,
                                    FileType = fileTableEntry.FileType
                                });
				}
			}
		}

		/// <summary>
		/// Returns the Tag of the selected item, or of the first item when nothing is selected, so
		/// the combo box needs at least one item.
		/// </summary>
		private string GetCBValue(ComboBox cb)
		{
			int selectedIndex = cb.SelectedIndex;
			if (selectedIndex < 0)
				selectedIndex = 0;

			return (string)((ComboBoxItem)cb.Items[selectedIndex]).Tag;
		}

		/// <summary>
		/// Selects the first item whose Tag equals value. An unknown value selects index 0.
		/// </summary>
		private void SetCBValue(ComboBox cb, string value)
		{
			int tagIndex = 0;
			int i = 0;
			foreach (ComboBoxItem cbi in cb.Items)
			{
				if ((string)cbi.Tag == value)
				{
					tagIndex = i;
					break;
				}

				i++;
			}

			cb.SelectedIndex = tagIndex;
		}

		// Slide display transition
		public string SlideTransition
		{
			get { return GetCBValue(cbSlideTransition); }
			set { SetCBValue(cbSlideTransition,value); }
		}

		/// <summary>
		/// Switching to tab 0 or 2 validates the entry editor and then the exit editor. A failure
		/// returns without recording the new index, so coming back to that tab validates again. An
		/// accepted change saves the index and refreshes the layout.
		/// </summary>
		private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (tc.SelectedIndex < 0)
				return;

			if (tc.SelectedIndex == _lastSelectedTabIndex)
				return;

			if (tc.SelectedIndex == 0 || tc.SelectedIndex == 2)
			{
				if (!this.fenmeTecEntryCommands.Validate())
					return;
				
				// force them to refresh out their list
				List<FenmeTecCmd> list = this.FenmeTecEntryCmds;
				this.FenmeTecEntryCmds = list;

				if (!this.fenmeTecExitCommands.Validate())
					return;

				list = this.FenmeTecExitCmds;
				this.FenmeTecExitCmds = list;
			}

			_lastSelectedTabIndex = tc.SelectedIndex;
			this.TabItemReceivedFocus();
		}

		/// <summary>
		/// Only feeds used for content are listed. The data-feed radio button is disabled when
		/// there are none, which leaves local files as the only choice.
		/// </summary>
		private void BuildLiveDataFeedNamesComboBox()
		{
			cbLiveDataFeedNames.Items.Clear();

			// Just content 
			foreach (KeyValuePair<string, LiveDataFeed> kvp in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds)
			{
				LiveDataFeed liveDataFeed = kvp.Value;

				if (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.Content)
				{
					ComboBoxItem cbi = new ComboBoxItem();
					cbi.Content = liveDataFeed.Name;
					cbi.Tag = liveDataFeed.Name;
					cbLiveDataFeedNames.Items.Add(cbi);
				}
			}

			rbSpecifyDataFeed.IsEnabled = (cbLiveDataFeedNames.Items.Count > 0);
		}

		/// <summary>
		/// The setter writes both radio buttons, so exactly one source is checked.
		/// </summary>
		public bool SpecifyLocalFiles
		{
			get { return this.rbSpecifyLocalFiles.IsChecked.Value; }
			set
			{
				this.rbSpecifyLocalFiles.IsChecked = value;
				this.rbSpecifyDataFeed.IsChecked = !value;
			}
		}

		/// <summary>
		/// The getter returns an empty string when nothing is selected. The setter selects the
		/// first item whose Tag matches; with no match, the index it assigns equals the item count.
		/// </summary>
		public string LiveDataFeedName
		{
			get
			{
				string name = string.Empty;
				int selectedIndex = this.cbLiveDataFeedNames.SelectedIndex;
				if (selectedIndex >= 0)
					name =(string)((ComboBoxItem)this.cbLiveDataFeedNames.Items[selectedIndex]).Tag;
				return (name);
			}

			set
			{
				int i = 0;
				foreach (ComboBoxItem cbi in this.cbLiveDataFeedNames.Items)
				{
					if ((string)cbi.Tag == value)
						break;

					i++;
				}

				this.cbLiveDataFeedNames.SelectedIndex = i;
			}
		}

		/// <summary>
		/// Layout and user-variable enablement run after loading, when every named control exists.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			BrightAuthorUtils.DialogLayoutUpdated(this, this._dialogTargetLocation);
			UpdateUserVariableUI();
		}

		/// <summary>
		/// Once the window is sized by hand, the default and minimum sizes of the command editors,
		/// notes box and table are cleared so they no longer hold their initial sizes.
		/// </summary>
		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
			var win = sender as Window;
			if (win.SizeToContent == SizeToContent.Manual)
			{
                this.fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                this.fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                this.fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                this.fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
				txtBoxNotes.ClearValue(MinHeightProperty);
				txtBoxNotes.ClearValue(MinWidthProperty);
				lvFilesTable.ClearValue(MinHeightProperty);
			}
        }

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Runs on every close, including Cancel, so the last position and size are always
			// kept.
			Properties.Settings.Default.PlayFileDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Copies the current position into the target location before the layout pass, so that
		/// pass starts from where the window is now.
		/// </summary>
		private void TabItemReceivedFocus()
		{
			_dialogTargetLocation.X = this.Left;
			_dialogTargetLocation.Y = this.Top;

			BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
		}

		/// <summary>
		/// Returns true with filePath set when the user picks a file that MediaLegal accepts. The
		/// result may be an archived URL instead of the chosen path. The filter and remembered
		/// directory depend on the media type; an empty initialDirectory means use the remembered
		/// one. For any other media type, no filter is set and no directory is remembered.
		/// </summary>
		private bool GetFile(string initialDirectory, out string filePath)
		{
			filePath = string.Empty;
			string directoryName = string.Empty;
			Forms.OpenFileDialog openFileDialog = new Forms.OpenFileDialog();
			if (_mediaType == "image")
			{
				directoryName = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image);
				openFileDialog.Filter = "Image Files (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
			}
			else if (_mediaType == "video")
			{
				directoryName = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Video);
				openFileDialog.Filter = "Video Files (*.ts;*.mpg;*.mov;*.mp4;*.mkv;*.vob)|*.ts;*.mpg;*.mov;*.mp4;*.m2ts;*.mkv;*.vob";
			}
			else if (_mediaType == "audio")
			{
				directoryName = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Audio);
				openFileDialog.Filter = "Audio Files (*.mp3;*.wav;*.ogg;*.flac;*.m4a;*.aac)|*.mp3;*.wav;*.ogg;*.flac;*.m4a;*.aac";
			}

			if (initialDirectory == string.Empty)
				openFileDialog.InitialDirectory = directoryName;
			else
				openFileDialog.InitialDirectory = initialDirectory;

			if (openFileDialog.ShowDialog() == Forms.DialogResult.OK)
			{
				if (_mediaType == "image")
				{
					BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, Path.GetDirectoryName(openFileDialog.FileName));
				}
				else if (_mediaType == "video")
				{
					BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Video, Path.GetDirectoryName(openFileDialog.FileName));
				}
				else if (_mediaType == "audio")
				{
					BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Audio, Path.GetDirectoryName(openFileDialog.FileName));
				}
				
				// Check to make sure it is a legal media file
				bool doShowMessage;
				string messageText;
				bool useArchivedMediaUrl;
				string archivedMediaUrl;
				bool repairMediaNeeded;
				if (BrightAuthorUtils.MediaLegal(Window1.GetInstance().GetContentEditor().CurrentZone, openFileDialog.FileName, out doShowMessage, out messageText, out useArchivedMediaUrl, out archivedMediaUrl, false, out repairMediaNeeded) == false)
				{
					if (doShowMessage == true)
						MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);

					return (false);
				}

				if (doShowMessage == true)
					MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);

				if (useArchivedMediaUrl == true)
					filePath = archivedMediaUrl;
				else
					filePath = openFileDialog.FileName;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Starts in the directory of the row's current file when that directory exists. An empty
		/// or malformed path falls back to the remembered directory through the catch or the
		/// existence check. After a pick, the row's path is updated and its name is taken from that
		/// path.
		/// </summary>
		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			if (sender is Button)
			{
				object obj = ((Button)sender).Tag;
				if (obj is FileTableEntry)
				{
					FileTableEntry fileTableEntry = obj as FileTableEntry;
					string directoryName = string.Empty;
					try
					{
						directoryName = System.IO.Path.GetDirectoryName(fileTableEntry.FilePath);
						if (!System.IO.Directory.Exists(directoryName))
							directoryName = string.Empty;
					}
					catch
					{
						directoryName = string.Empty;
					}

					string filePath;
					if (GetFile(directoryName,out filePath))
					{
						fileTableEntry.FilePath = filePath;
						FileInfo fileInfo = new FileInfo(filePath);
						fileTableEntry.FileName = fileInfo.Name;
					}
				}
			}

		}

        /// <summary>
        /// Maps the row's code to an item index, assuming the items are ordered 2D, 3DSBS, 3DTOB.
        /// The change handler is attached only after the initial selection, so setting it does not
        /// write back to the row.
        /// </summary>
        private void cbVideoDisplayMode_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            FileTableEntry fileTableEntry = (FileTableEntry)cb.Tag;

            // Set appropriate item according to video display mode
            if (fileTableEntry.VideoDisplayMode == "3DSBS")
                cb.SelectedIndex = 1;
            else if (fileTableEntry.VideoDisplayMode == "3DTOB")
                cb.SelectedIndex = 2;
            else
                cb.SelectedIndex = 0;

            cb.SelectionChanged += new SelectionChangedEventHandler(cbVideoDisplayMode_SelectionChanged);
        }

        /// <summary>
        /// Copies the selected item's Tag, which is a display-mode code, into the row.
        /// </summary>
        private void cbVideoDisplayMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            FileTableEntry fileTableEntry = (FileTableEntry)cb.Tag;

            int selectedIndex = cb.SelectedIndex;
            if (selectedIndex >= 0)
            {
                string value = (string)((ComboBoxItem)cb.Items[selectedIndex]).Tag;
                fileTableEntry.VideoDisplayMode = value;
            }
        }

		/// <summary>
		/// Appends a blank row with export on. If it is still blank when validation runs,
		/// ErrorsFound removes it.
		/// </summary>
		private void btnAddFile_Click(object sender, RoutedEventArgs e)
		{
			UDPEvent udpEvent = new UDPEvent()
			{
				Parameter = string.Empty,
				Label = string.Empty,
				Export = true
			};

			FileTableEntry fileTableEntry = new FileTableEntry()
			{
				UDPEvent = udpEvent,
				Key = string.Empty,
				FilePath = string.Empty,
				FileName = string.Empty,
				VideoDisplayMode = "2D",
				FileType = _mediaType
			};

			_fileTableEntryList.Add(fileTableEntry);
		}

		private void btnAddFile_MouseEnter(object sender, MouseEventArgs e)
		{
			// The hover image and its normal counterpart below are swapped on mouse enter and
			// leave.
			Image image = (Image)Application.Current.TryFindResource("btn_addNew_over");
			imgAddFile.Source = image.Source;
		}

		private void btnAddFile_MouseLeave(object sender, MouseEventArgs e)
		{
			Image image = (Image)Application.Current.TryFindResource("btn_addNew_normal");
			imgAddFile.Source = image.Source;
		}

		/// <summary>
		/// The hyperlink's Tag is the row it deletes.
		/// </summary>
		private void btnDeleteFile_Click(object sender, RoutedEventArgs e)
		{
			FileTableEntry fileTableEntry = (sender as Hyperlink).Tag as FileTableEntry;
			_fileTableEntryList.Remove(fileTableEntry);
		}

		/// <summary>
		/// Validates first, so blank rows are dropped and keys are unique. It then writes one UTF-8
		/// line per row in the order the import reads. Example: key k1, path C:\m\a.mp4, code
		/// 3DSBS, label Go, export on gives "k1,C:\m,a.mp4,3D side-by-side,Go,True", which the
		/// import reads back the same, since it lower-cases the mode and only "false" turns export
		/// off.
		/// </summary>
		private void btnExport_Click(object sender, RoutedEventArgs e)
		{
			if (ErrorsFound())
				return;

			try
			{
				Forms.SaveFileDialog saveFileDialog = new Forms.SaveFileDialog();
				saveFileDialog.Filter = "CSV Files (*.csv)|*.csv";
				saveFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.CSV);
				saveFileDialog.FileName = string.Empty;
				if (saveFileDialog.ShowDialog() == Forms.DialogResult.OK)
				{
					string filePath = saveFileDialog.FileName;

					// save off the chosen directory
					BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.CSV, Path.GetDirectoryName(filePath));

					using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filePath, false, Encoding.UTF8))
					{
						foreach (FileTableEntry fileTableEntry in this._fileTableEntryList)
						{
							string directoryNameString = Path.GetDirectoryName(fileTableEntry.FilePath);
							string fileName = Path.GetFileName(fileTableEntry.FilePath);
							string videoDisplayMode = string.Empty;

							switch (fileTableEntry.VideoDisplayMode)
							{
							case "2D":
							// Any unknown code is written as 2D.
							default:
								videoDisplayMode = "2D";
								break;

							case "3DSBS":
								videoDisplayMode = "3D side-by-side";
								break;

							case "3DTOB":
								videoDisplayMode = "3D top-over-bottom";
								break;
							}

							writer.WriteLine(fileTableEntry.Key + "," +
											 directoryNameString + "," +
											 fileName + "," +
											 videoDisplayMode + "," +
											 fileTableEntry.UDPEvent.Label + "," +
											 fileTableEntry.UDPEvent.Export.ToString());
						}
					}

					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ExportComplete"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
				System.Diagnostics.Trace.WriteLine("Exception in PlayFileDlg::btnExport_Click");
				System.Diagnostics.Trace.WriteLine("Exception is: " + excp.ToString());
			}
		}

		///////////////////////////////////////////////////////////////
		//
		// Handling of btnMoveUp and btnMoveDown
		//
		///////////////////////////////////////////////////////////////

		private void AddToButtonsDictionary(string playFileKey, Button btn, Dictionary<string, Button> btnDictionary)
		{
			// A button loaded again for the same key replaces the earlier one, so enablement
			// targets the button loaded most recently.
			if (btnDictionary.ContainsKey(playFileKey) == false)
			{
				btnDictionary.Add(playFileKey, btn);
			}
			else
			{
				btnDictionary[playFileKey] = btn;
			}
		}

		private void btnMoveUp_Click(object sender, RoutedEventArgs e)
		{
			// Removes the row and reinserts it one place earlier. The first row and a row not in
			// the list are left alone. The observable collection updates the list view.
			if (_fileTableEntryList.Count <= 1)
				return;

			FileTableEntry fileTableEntry = (sender as Button).Tag as FileTableEntry;

			int inx = _fileTableEntryList.IndexOf(fileTableEntry);
			if (inx <= 0)
				return;

			_fileTableEntryList.RemoveAt(inx);
			_fileTableEntryList.Insert(inx - 1, fileTableEntry);
		}

		/// <summary>
		/// Registers the button under its row's key when the row's template loads, then disables
		/// the move-up button of the first row and enables the rest.
		/// </summary>
		private void btnMoveUp_Loaded(object sender, RoutedEventArgs e)
		{
			Button btn = (sender as Button);

			FileTableEntry fileTableEntry = btn.Tag as FileTableEntry;

			AddToButtonsDictionary(fileTableEntry.Key, btn, _moveButtonsUp);

			UpdateMoveUpIconsEnabled();
		}

		private void btnMoveDown_Click(object sender, RoutedEventArgs e)
		{
			if (_fileTableEntryList.Count <= 1)
				return;

			FileTableEntry fileTableEntry = (sender as Button).Tag as FileTableEntry;

			int inx = _fileTableEntryList.IndexOf(fileTableEntry);
			// The last row and a row not in the list are left alone.
			if (inx < 0 || inx >= _fileTableEntryList.Count - 1)
				return;

			_fileTableEntryList.RemoveAt(inx);
			_fileTableEntryList.Insert(inx + 1, fileTableEntry);
		}

		private void btnMoveDown_Loaded(object sender, RoutedEventArgs e)
		{
			Button btn = (sender as Button);

			FileTableEntry fileTableEntry = btn.Tag as FileTableEntry;

			AddToButtonsDictionary(fileTableEntry.Key, btn, _moveButtonsDown);

			UpdateMoveDownIconsEnabled();
		}

		/// <summary>
		/// Inserts a blank row just before the clicked row, then resets both sets of move buttons,
		/// since positions have shifted.
		/// </summary>
		private void btnInsert_Click(object sender, RoutedEventArgs e)
		{
			if (sender is Button)
			{
				FileTableEntry fileTableEntry = (sender as Button).Tag as FileTableEntry;

				int inx = _fileTableEntryList.IndexOf(fileTableEntry);
				if (inx >= 0)
				{
					UDPEvent udpEvent = new UDPEvent()
					{
						Parameter = string.Empty,
						Label = string.Empty,
						Export = true
					};

					FileTableEntry newFileTableEntry = new FileTableEntry()
					{
						UDPEvent = udpEvent,
						Key = string.Empty,
						FilePath = string.Empty,
						FileName = string.Empty,
						VideoDisplayMode = "2D",
						FileType = _mediaType
					};

					_fileTableEntryList.Insert(inx, newFileTableEntry);

					UpdateMoveUpIconsEnabled();
					UpdateMoveDownIconsEnabled();
				}
			}
		}

		///////////////////////////////////////////////////////////////
		//
		// Update the enabled or disabled state of btnMoveUp and
		// btnMoveDown
		//
		///////////////////////////////////////////////////////////////

		private void UpdateMoveUpIconsEnabled()
		{
			// Looks up each row's button by key. Only index 0 is disabled, so with three rows the
			// first row's up button is off and the other two are on. Rows whose key has no
			// registered button are skipped.
			for (int i = 0; i < _fileTableEntryList.Count; i++)
			{
				string playFileKey = _fileTableEntryList[i].Key;
				if (_moveButtonsUp.ContainsKey(playFileKey))
				{
					Button btn = _moveButtonsUp[playFileKey];

					if (i == 0)
					{
						btn.IsEnabled = false;
					}
					else
					{
						btn.IsEnabled = true;
					}
				}
			}
		}

		private void UpdateMoveDownIconsEnabled()
		{
			// Same as above for move-down, where only the last index is disabled.
			for (int i = 0; i < _fileTableEntryList.Count; i++)
			{
				string playFileKey = _fileTableEntryList[i].Key;
				if (_moveButtonsDown.ContainsKey(playFileKey))
				{
					Button btn = _moveButtonsDown[playFileKey];

					if (i == _fileTableEntryList.Count - 1)
					{
						btn.IsEnabled = false;
					}
					else
					{
						btn.IsEnabled = true;
					}
				}
			}
		}

		private void UpdateUserVariableUI()
		{
			// Radio-button events can fire while the XAML is still loading, before both controls
			// exist, so the method returns early until they do.
			if (this.rbSpecifyLocalFiles == null || this.cbUseVariable == null)
				return;

            // The user-variable checkbox is usable only when local files are chosen and the sign
            // has at least one user variable.
            if (this.rbSpecifyLocalFiles.IsChecked.Value == true && Sign.CurrentSign.UserVariableSet.UserVariables.Count > 0)
				this.cbUseVariable.IsEnabled = true;
			else
				this.cbUseVariable.IsEnabled = false;
		}

		private void rbSpecifyLocalFiles_Checked(object sender, RoutedEventArgs e)
		{
			UpdateUserVariableUI();
		}

		private void rbSpecifyLocalFiles_Unchecked(object sender, RoutedEventArgs e)
		{
			UpdateUserVariableUI();
		}

		private void BuildUserVariablesComboBox()
		{
			cbUserVariables.Items.Clear();

			foreach (KeyValuePair<string, UserVariable> kvp in Sign.CurrentSign.UserVariableSet.UserVariables)
			{
				UserVariable userVariable = kvp.Value;

				ComboBoxItem cbi = new ComboBoxItem();
				cbi.Content = userVariable.Name;
				// The Tag holds the variable object itself, which the UserVariable getter returns.
				cbi.Tag = userVariable;
				cbUserVariables.Items.Add(cbi);
			}
		}

		public bool UseUserVariable
		{
			get
			{
				return (this.cbUseVariable.IsChecked.Value);
			}

			set
			{
				this.cbUseVariable.IsChecked = value;
			}
		}

		/// <summary>
		/// The getter returns null unless the checkbox is checked and an item is selected. The
		/// setter ignores null and selects the first item with the same Name; with no match, the
		/// selection stays as it was.
		/// </summary>
		public UserVariable UserVariable
		{
			get
			{
				if (UseUserVariable)
				{
					int index = cbUserVariables.SelectedIndex;
					if (index >= 0)
						return (UserVariable)((ComboBoxItem)cbUserVariables.Items[index]).Tag;
				}

				return (null);
			}

			set
			{
				UserVariable userVariable = value;
				if (userVariable == null)
					return;

				int i = 0;
				foreach (ComboBoxItem cbi in cbUserVariables.Items)
				{
					if ((cbi.Tag as UserVariable).Name == userVariable.Name)
					{
						cbUserVariables.SelectedIndex = i;
						break;
					}

					i++;
				}
			}
		}

		private void btnBrowseForDefaultMedia_Click(object sender, RoutedEventArgs e)
		{
			string filePath;			
			// An empty start directory makes GetFile open in the remembered directory for this
			// media type. Any file it accepts fills the path box and the stored file name.
			if (GetFile(string.Empty, out filePath))
			{
                txtBoxDefaultMediaFilePath.Text = filePath;
				FileInfo fileInfo = new FileInfo(filePath);
				this.DefaultMediaFileName = fileInfo.Name;
			}
		}
	}
}
