/*
 * Lets the interactive playlist view step into and back out of nested super states, and moves
 * selected states between playlists as XML through the clipboard or a file. A stack of the super
 * states that were expanded before holds the path back to the top level. Copy and export both use
 * BuildCopyExportData, which collects the selected states, the transitions that stay inside them
 * and the sign metadata they use, and then WriteSelectedStates writes a meta section followed by a
 * states section. Paste and import both go through ReadStates to PasteStates. PasteStates takes an
 * undo snapshot, reads the XML, checks it with RuleManager, renames states whose names clash, adds
 * graphics and selection, and then merges missing metadata into the sign. Any metadata added this
 * way is recorded in _metadataCreatedDuringPaste, which Paste reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;

namespace BrightAuthor
{
	public partial class InteractivePlaylist
	{
		/// <summary>
		/// Pops the stack until the popped item is the requested super state, so every level above
		/// it is discarded and it becomes the expanded item. Example: with the stack holding A then
		/// B (B on top) while C is shown, passing A pops B, then A, leaves the stack empty and
		/// shows A. If the item is not on the stack, Pop throws once the stack is empty. If null is
		/// passed, the loop does not run, the top level is shown and the stack is left as it was.
		/// </summary>
		public void DisplayPlaylist_ShowSuperState(SuperStatePlaylistItem superStatePlaylistItem)
		{
			// The current view is deselected and erased before the expanded item changes, so the
			// old level's graphics are removed before Display draws the new one.
			DeselectAll();
			Erase();

			SuperStatePlaylistItem	poppedSuperStatePlaylistItem = null;

			while (superStatePlaylistItem != poppedSuperStatePlaylistItem)
			{
				poppedSuperStatePlaylistItem = _superStateStack.Pop();
			}

			_expandedSuperStatePlaylistItem = poppedSuperStatePlaylistItem;

			Display();
		}

		/// <summary>
		/// Pushes the currently expanded super state, if there is one, so that
		/// DisplayPlaylist_ShowSuperState can later return to it. At the top level nothing is
		/// pushed. If the item is not a SuperStatePlaylistItem, the as-cast gives null and the top
		/// level is displayed without clearing the stack.
		/// </summary>
		public void DisplayPlaylist_ExpandSuperState(MediaPlaylistItem mediaPlaylistItem)
		{
			if (ExpandedSuperStatePlaylistItem != null)
			{
				_superStateStack.Push(ExpandedSuperStatePlaylistItem);
			}

			DeselectAll();
			Erase();

			ExpandedSuperStatePlaylistItem = mediaPlaylistItem as SuperStatePlaylistItem;

			Display();
		}

		/// <summary>
		/// Only resets the navigation state. Unlike the two methods above, it neither erases nor
		/// redraws, so the caller must refresh the view.
		/// </summary>
		public void DisplayPlaylist_ResetToTop()
		{
			ExpandedSuperStatePlaylistItem = null;

			SuperStateStack.Clear();
		}

		enum MouseUseType
		{
			Inactive,
			DragState,
			DrawTransition,
			MarqueeSelection
		}

		/// <summary>
		/// Wraps the XML text in a serializable object so that a DataObject can carry it on the
		/// clipboard under the custom format name used by CopySelectedStates and Paste.
		/// </summary>
		[Serializable]
		private class ClipboardData
		{
			public ClipboardData()
			{
			}

			public string ClipboardDataString { get; set; }
		}

		/// <summary>
		/// Fills the three out parameters that copy and export write. It returns false, after
		/// showing a message, when nothing is selected, and callers then stop.
		/// </summary>
		private bool BuildCopyExportData(out SelectedStatesMetadata selectedStatesMetadata,
			out List<MediaState> mediaStates, out List<Transition> transitions)
		{
			selectedStatesMetadata = new SelectedStatesMetadata();
			mediaStates = new List<MediaState>();
			transitions = new List<Transition>();

			var selectedMediaStates = GetSelectedMediaStates();

			if (selectedMediaStates.Count == 0)
			{
				MessageBox.Show("No states selected");
				return false;
			}

			// mediaStates keeps only the directly selected states, which become the state
			// elements. augmentedMediaStates also holds the children of selected super states and
			// is used only to filter transitions and to collect metadata.
			var augmentedMediaStates = new List<MediaState>();

			foreach (var selectedMediaState in selectedMediaStates)
			{
				mediaStates.Add(selectedMediaState);
				augmentedMediaStates.Add(selectedMediaState);

				if (selectedMediaState.MediaPlaylistItem is SuperStatePlaylistItem)
				{
					foreach (var childMediaState in (selectedMediaState.MediaPlaylistItem as SuperStatePlaylistItem).AllMediaStates)
					{
						augmentedMediaStates.Add(childMediaState);
					}
				}
			}

			// A transition is kept only when its source is in the augmented set and its target is
			// either null or also in the set. Example: with only A selected, A→B is dropped, while
			// a targetless transition out of A is kept.
			foreach (var mediaState in augmentedMediaStates)
			{
				foreach (var transition in mediaState.TransitionsOut)
				{
					if (augmentedMediaStates.Contains(transition.SourceMediaState))
					{
						if ((transition.TargetMediaState == null) || augmentedMediaStates.Contains(transition.TargetMediaState))
						{
							transitions.Add(transition);
						}
					}
				}
			}

			// The model and the five metadata sets are taken from the current sign, so a paste can
			// later recreate whatever the copied states refer to.
			var sign = Sign.CurrentSign;

			selectedStatesMetadata.Model = sign.Model;
			selectedStatesMetadata.UserVariableSet = GetUserVariablesInSelectedStates(augmentedMediaStates, transitions);
			selectedStatesMetadata.LiveDataFeedSet = GetLiveDataFeedsInSelectedStates(augmentedMediaStates);
			selectedStatesMetadata.HTMLSiteSet = GetHTMLSitesInSelectedStates(augmentedMediaStates);
			selectedStatesMetadata.PresentationIdentifierSet = GetPresentationIdentifiersInSelectedStates(augmentedMediaStates);
			selectedStatesMetadata.ScriptPluginSet = GetScriptPluginsInSelectedStates(augmentedMediaStates);

			return true;
		}


		/// <summary>
		/// Serializes the selection to XML and puts it on the clipboard. Passing true to
		/// SetDataObject keeps the data available after the application exits.
		/// </summary>
		public void CopySelectedStates()
		{
			SelectedStatesMetadata selectedStatesMetadata = null;
			List<MediaState> mediaStates = null;
			List<Transition> transitions = null;

			if (!BuildCopyExportData(out selectedStatesMetadata, out mediaStates, out transitions))
			{
				return;
			}

			string stringData = WriteClipboardStatesStream(selectedStatesMetadata, mediaStates, transitions);

			ClipboardData clipboardData = new ClipboardData();

			clipboardData.ClipboardDataString = stringData;

			DataObject dataObject = new DataObject();

			dataObject.SetData("BrightAuthorDataFormat", clipboardData);

			Clipboard.SetDataObject(dataObject, true);
		}

		/// <summary>
		/// Exports the same data that a copy would produce, but writes it to filePath as a UTF-8
		/// XML file.
		/// </summary>
		public void ExportSelectedStates(string filePath)
		{
			SelectedStatesMetadata selectedStatesMetadata = null;
			List<MediaState> mediaStates = null;
			List<Transition> transitions = null;

			if (!BuildCopyExportData(out selectedStatesMetadata, out mediaStates, out transitions))
			{
				return;
			}

			WriteExportedStatesFile(filePath, selectedStatesMetadata, mediaStates, transitions);
		}

		/// <summary>
		/// Each state adds the variables it uses to one shared dictionary keyed by name, so a
		/// variable used by several states appears only once. The entries are then copied into a
		/// new set.
		/// </summary>
		private UserVariableSet GetUserVariablesInSelectedStates(List<MediaState> mediaStates, List<Transition> transitions)
		{
			UserVariableSet userVariableInUseSet = new UserVariableSet();
			var userVariables = userVariableInUseSet.UserVariables;

			var userVariablesInUse = new Dictionary<string,UserVariableInUse>();

			foreach (MediaState mediaState in mediaStates)
			{
				mediaState.GetUserVariablesInUse(userVariablesInUse);
			}

			foreach (KeyValuePair<string, UserVariableInUse> kvp in userVariablesInUse)
			{
				UserVariable userVariable = kvp.Value.UserVariable;
				userVariables.Add(kvp.Key, userVariable);
			}

			return userVariableInUseSet;
		}

		/// <summary>
		/// The dictionary's value is used as the key into the current sign's feed collection, and
		/// the feed found there is stored under the dictionary key.
		/// </summary>
		private LiveDataFeedSet GetLiveDataFeedsInSelectedStates(List<MediaState> mediaStates)
		{
			LiveDataFeedSet liveDataFeedInUseSet = new LiveDataFeedSet();
			var liveDataFeedsInUseSet = liveDataFeedInUseSet.LiveDataFeeds;

			var liveDataFeedsInUse = new Dictionary<string, string>();

			foreach (MediaState mediaState in mediaStates)
			{
				mediaState.GetLiveDataFeedsInUse(liveDataFeedsInUse);
			}

			foreach (KeyValuePair<string, string> kvp in liveDataFeedsInUse)
			{
				var lds = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds[kvp.Value];
				liveDataFeedsInUseSet.Add(kvp.Key, lds);
			}

			return liveDataFeedInUseSet;
		}

		/// <summary>
		/// HTML sites are resolved in the same way as the feeds, by looking up the dictionary's
		/// value in the current sign's HTMLSites.
		/// </summary>
		private HTMLSiteSet GetHTMLSitesInSelectedStates(List<MediaState> mediaStates)
		{
			HTMLSiteSet htmlSiteInUseSet = new HTMLSiteSet();
			var htmlSitesInUseSet = htmlSiteInUseSet.HTMLSites;

			var htmlSitesInUse = new Dictionary<string, string>();

			foreach (MediaState mediaState in mediaStates)
			{
				mediaState.GetHTMLSitesInUse(htmlSitesInUse);
			}

			foreach (KeyValuePair<string, string> kvp in htmlSitesInUse)
			{
				var htmlSite = Sign.CurrentSign.HTMLSiteSet.HTMLSites[kvp.Value];
				htmlSitesInUseSet.Add(kvp.Key, htmlSite);
			}

			return htmlSiteInUseSet;
		}

		/// <summary>
		/// Presentation identifiers come straight from the PresentationInUse entries, so the sign
		/// is not consulted here.
		/// </summary>
		private PresentationIdentifierSet GetPresentationIdentifiersInSelectedStates(List<MediaState> mediaStates)
		{
			PresentationIdentifierSet presentationIdentifierInUseSet = new PresentationIdentifierSet();
			var presentationIdentifiers = presentationIdentifierInUseSet.PresentationIdentifiers;

			var presentationIdentifiersInUse = new Dictionary<string,PresentationInUse>();

			foreach (MediaState mediaState in mediaStates)
			{
				mediaState.GetPresentationsInUse(presentationIdentifiersInUse);
			}

			foreach (KeyValuePair<string, PresentationInUse> kvp in presentationIdentifiersInUse)
			{
				PresentationIdentifier presentation = kvp.Value.Presentation;
				presentationIdentifiers.Add(kvp.Key, presentation);
			}

			return presentationIdentifierInUseSet;
		}

		/// <summary>
		/// Plugins are looked up by name on the sign. Names the sign does not know are skipped, and
		/// because the plugin set is a list, Contains keeps out duplicates.
		/// </summary>
		private ScriptPluginSet GetScriptPluginsInSelectedStates(List<MediaState> mediaStates)
		{
			ScriptPluginSet scriptPluginInUseSet = new ScriptPluginSet();
			var scriptPlugins = scriptPluginInUseSet.ScriptPlugins;

			var scriptPluginsInUse = new Dictionary<string,string>();

			foreach (MediaState mediaState in mediaStates)
			{
				mediaState.GetScriptPluginsInUse(scriptPluginsInUse);
			}

			foreach (KeyValuePair<string, string> kvp in scriptPluginsInUse)
			{
				ScriptPlugin scriptPlugin = Sign.CurrentSign.ScriptPluginSet.GetScriptPlugin(kvp.Value);

				if ((scriptPlugin != null) && !scriptPlugins.Contains(scriptPlugin))
				{
					scriptPlugins.Add(scriptPlugin);
				}
			}

			return scriptPluginInUseSet;
		}

		/// <summary>
		/// Writes a brightAuthorData root with version 1.0, then meta (model and the five sets),
		/// then states. Inside states, a state element is written for each state, followed by the
		/// transitions as siblings. PasteStates and ReadStatesMetadata read this same structure.
		/// The writer is closed at the end, which also closes the file or string writer beneath it.
		/// </summary>
		private void WriteSelectedStates(XmlTextWriter writer, SelectedStatesMetadata selectedStatesMetadata, List<MediaState> mediaStates, List<Transition> transitions)
		{
			writer.Formatting = Formatting.Indented;

			writer.WriteStartDocument();
			writer.WriteStartElement("brightAuthorData");
			writer.WriteAttributeString("version", "1.0");

			writer.WriteStartElement("meta");

			writer.WriteElementString("model", selectedStatesMetadata.Model);

			selectedStatesMetadata.UserVariableSet.WriteToXml(writer, false, false);
			selectedStatesMetadata.LiveDataFeedSet.WriteToXml(writer, false);
			selectedStatesMetadata.HTMLSiteSet.WriteToXml(writer, Sign.CurrentSign, false);
			selectedStatesMetadata.PresentationIdentifierSet.WriteToXml(writer, false);
			selectedStatesMetadata.ScriptPluginSet.WriteToXml(writer, false);

			writer.WriteEndElement();	// end meta

			writer.WriteStartElement("states");

			foreach (MediaState mediaState in mediaStates)
			{
				writer.WriteStartElement("state");

				mediaState.WriteToXml(writer, false, Sign.CurrentSign);

				writer.WriteEndElement();	// end state
			}

			foreach (Transition transition in transitions)
			{
				transition.WriteToXml(writer, false);
			}

			writer.WriteEndElement();	// end states

			writer.WriteEndElement();	// end brightAuthorData
			writer.WriteEndDocument();
			writer.Close();
			writer = null;
		}

		/// <summary>
		/// Returns the XML text, or an empty string after showing an error and tracing the
		/// exception if writing fails.
		/// </summary>
		private string WriteClipboardStatesStream(SelectedStatesMetadata selectedStatesMetadata, List<MediaState> mediaStates, List<Transition> transitions)
		{
			try
			{
				StringWriter sw = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(sw);

				WriteSelectedStates(writer, selectedStatesMetadata, mediaStates, transitions);

				return sw.ToString();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Copy / Export error", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
				Trace.WriteLine("Exception in WriteClipboardStatesStream");
				Trace.WriteLine(ex.ToString());

				return string.Empty;
			}
		}

		/// <summary>
		/// Returns false after an error message if creating or writing the file throws, and closes
		/// the writer if it was created. On success, WriteSelectedStates has already closed it.
		/// </summary>
		private bool WriteExportedStatesFile(string	filePath, SelectedStatesMetadata selectedStatesMetadata,
			List<MediaState> mediaStates, List<Transition> transitions)
		{
			XmlTextWriter	writer = null;

			try
			{
				writer = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
				WriteSelectedStates(writer, selectedStatesMetadata, mediaStates, transitions);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Copy / export error", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
				Trace.WriteLine("Exception in WriteSuperStateFile");
				Trace.WriteLine(ex.ToString());

				if (writer != null)
				{
					writer.Close();
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads child elements of meta until the first node that is neither an element nor
		/// whitespace, which is normally meta's end tag. Unknown element names are skipped. A set
		/// that is missing from the XML stays null in the result.
		/// </summary>
		private SelectedStatesMetadata ReadStatesMetadata(XmlReader reader)
		{
			SelectedStatesMetadata	metadata = new SelectedStatesMetadata();

			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "model":
						metadata.Model = reader.ReadString();
						break;

					case "userVariables":
						metadata.UserVariableSet = UserVariableSet.ReadXml(reader);
						break;
 
					case "liveDataFeeds":
						metadata.LiveDataFeedSet = LiveDataFeedSet.ReadXml(reader);
						break;

					case "htmlSites":
						metadata.HTMLSiteSet = HTMLSiteSet.ReadXml(reader);
						break;

					case "presentationIdentifiers":
						metadata.PresentationIdentifierSet = PresentationIdentifierSet.ReadXml(reader);
						break;

					case "scriptPlugins":
						metadata.ScriptPluginSet = ScriptPluginSet.ReadXml(reader);
						break;
				}
			}

			return metadata;
		}

		/// <summary>
		/// Holds the names of the items added to the sign by the last paste, one list per category.
		/// Empty is true only when all five lists are empty.
		/// </summary>
		private class CreatedMetadata
		{
			private List<string>	_addedUserVariables = new List<string>();
			private List<string>	_addedLiveDataFeeds = new List<string>();
			private List<string>	_addedHTMLSites = new List<string>();
			private List<string>	_addedSwitchPresentations = new List<string>();
			private List<string>	_addedScriptPlugins = new List<string>();

			public List<string> AddedUserVariables
			{
				get { return _addedUserVariables; }
				set { _addedUserVariables = value; }
			}

			public List<string> AddedLiveDataFeeds
			{
				get { return _addedLiveDataFeeds; }
				set { _addedLiveDataFeeds = value; }
			}

			public List<string> AddedHTMLSites
			{
				get { return _addedHTMLSites; }
				set { _addedHTMLSites = value; }
			}

			public List<string> AddedSwitchPresentations
			{
				get { return _addedSwitchPresentations; }
				set { _addedSwitchPresentations = value; }
			}

			public List<string> AddedScriptPlugins
			{
				get { return _addedScriptPlugins; }
				set { _addedScriptPlugins = value; }
			}

			public void Clear()
			{
				AddedUserVariables.Clear();
				AddedLiveDataFeeds.Clear();
				AddedHTMLSites.Clear();
				AddedSwitchPresentations.Clear();
				AddedScriptPlugins.Clear();
			}

			public bool Empty()
			{
				return (AddedUserVariables.Count + AddedLiveDataFeeds.Count + AddedHTMLSites.Count + AddedSwitchPresentations.Count + AddedScriptPlugins.Count) == 0;
			}
		}

		/// <summary>
		/// Carries the model and the five metadata sets from the selection to the XML, and from the
		/// XML to the merge at the end of PasteStates.
		/// </summary>
		private class SelectedStatesMetadata
		{
			public string Model { get; set; }

			public UserVariableSet UserVariableSet { get; set; }

			public LiveDataFeedSet LiveDataFeedSet { get; set; }

			public HTMLSiteSet HTMLSiteSet { get; set; }

			public PresentationIdentifierSet PresentationIdentifierSet { get; set; }

			public ScriptPluginSet ScriptPluginSet { get; set; }
		}


		/// <summary>
		/// Pastes only if the clipboard holds the custom format. The clipboard is deselected first
		/// so that only the pasted states end up selected.
		/// </summary>
		public void Paste()
		{
			IDataObject	dataObject = Clipboard.GetDataObject();

			if (dataObject.GetDataPresent("BrightAuthorDataFormat"))
			{
				DeselectAll();

				ClipboardData clipboardData = dataObject.GetData("BrightAuthorDataFormat") as ClipboardData;

				string stringData = clipboardData.ClipboardDataString;

				PasteClipboardData(stringData);
			}

			// Builds one message that lists every item added by the merge, one line each, grouped
			// by category, and shows it.
			if (!_metadataCreatedDuringPaste.Empty())
			{
				string messageString = "As part of this operation, the following items were created:";
				messageString += Environment.NewLine;

				foreach (string userVariableName in _metadataCreatedDuringPaste.AddedUserVariables)
				{
					messageString += Environment.NewLine + "User variable " + userVariableName;
				}

				foreach (string liveDataFeedName in _metadataCreatedDuringPaste.AddedLiveDataFeeds)
				{
					messageString += Environment.NewLine + "Live data feed " + liveDataFeedName;
				}

				foreach (string htmlSiteName in _metadataCreatedDuringPaste.AddedHTMLSites)
				{
					messageString += Environment.NewLine + "HTML Site " + htmlSiteName;
				}

				foreach (string switchPresentationName in _metadataCreatedDuringPaste.AddedSwitchPresentations)
				{
					messageString += Environment.NewLine + "Switch Presentation " + switchPresentationName;
				}

				foreach (string scriptPluginName in _metadataCreatedDuringPaste.AddedScriptPlugins)
				{
					messageString += Environment.NewLine + "Script Plugin " + scriptPluginName;
				}

				MessageBox.Show(messageString, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
		}

		/// <summary>
		/// Scans the whole document and passes the reader to PasteStates at each brightAuthorData
		/// element. PasteStates then reads that element's children.
		/// </summary>
		private void ReadStates(XmlReader reader)
		{
			while (reader.Read())
			{
				if (( reader.NodeType == XmlNodeType.Element) && (reader.LocalName == "brightAuthorData"))
				{
					var version = reader.GetAttribute("version");
					PasteStates(reader);
				}
			}
		}

		/// <summary>
		/// Clearing XmlResolver stops the reader from fetching external resources named in the
		/// text. Any exception from reading or pasting is reported and traced instead of being
		/// thrown.
		/// </summary>
		private void PasteClipboardData(string clipboardData)
		{
			try
			{
				XmlTextReader reader = new XmlTextReader(new StringReader(clipboardData));
				reader.XmlResolver = null;

				ReadStates(reader);
			}
			catch (Exception e)
			{
				MessageBox.Show("Paste / import error", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
				Trace.WriteLine("Exception in PasteClipboardData");
				Trace.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Uses the same read path as a clipboard paste, but for a file. The stream is closed on
		/// both the success path and the error path. The created-items report is shown only by
		/// Paste.
		/// </summary>
		public void ImportStatesFile(string xmlFileName)
		{
			FileStream  fileStream = null;

			try
			{
				fileStream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read);
				XmlTextReader reader = new XmlTextReader(fileStream);
				reader.XmlResolver = null;

				ReadStates(reader);

				fileStream.Close();
			}
			catch (Exception e)
			{
				MessageBox.Show("Paste / import error", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
				Trace.WriteLine("Exception in ImportStatesFile (" + xmlFileName + ")");
				Trace.WriteLine(e.ToString());

				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}
			
		/// <summary>
		/// The order matters: undo snapshot, parse, rule checks, renaming, graphics and selection,
		/// then the metadata merge. Any parse exception or failed rule undoes back to the snapshot
		/// and returns before anything visible changes.
		/// </summary>
		public void PasteStates(XmlReader reader)
		{
			bool success = false;
			List<MediaState> pastedMediaStates = new List<MediaState>();
			List<Transition> pastedTransitions = new List<Transition>();
			SelectedStatesMetadata selectedStatesMetadata = null;

			// The snapshot must come before ImportStatesFromFile, because that call already adds
			// states to _playlist, and every rollback below relies on UndoLastCommand.
			UndoMgr.SnapshotForUndo();

			try
			{
				// The loop stops at the first node that is neither an element nor whitespace, such
				// as the root's end tag.
				while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
				{
					switch (reader.LocalName)
					{
						case "meta":
							selectedStatesMetadata = ReadStatesMetadata(reader);
							break;

						case "states":
							// Fills pastedMediaStates and pastedTransitions. Its result decides
							// whether anything after the loop runs.
							success = _playlist.ImportStatesFromFile(reader, out pastedMediaStates, out pastedTransitions, _playlist.AllMediaStates);
							break;
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Paste / import error", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
				Trace.WriteLine("Exception in PasteStates");
				Trace.WriteLine(e.ToString());
				UndoMgr.UndoLastCommand();

				return;
			}

			// Checks run in this order: each state, then each transition, then
			// PerformAdditionalChecks. The first failure stops checking, undoes and returns.
			if (success)
			{
				bool legalPaste = true;
				
				foreach (MediaState mediaState in pastedMediaStates)
				{
					if (!RuleManager.IsMediaStatePasteLegal(mediaState, FenmeTecModelMgr.CurrentFenmeTecModel, Sign.CurrentSign, _contentEditor.CurrentZone, _playlist))
					{
						legalPaste = false;
						break;
					}
				}

				if (legalPaste)
				{
					foreach (Transition transition in pastedTransitions)
					{
						if (!RuleManager.IsTransitionPasteLegal(transition, FenmeTecModelMgr.CurrentFenmeTecModel, Sign.CurrentSign, _contentEditor.CurrentZone, _playlist))
						{
							legalPaste = false;
							break;
						}
					}
				}

				if (legalPaste && !RuleManager.PerformAdditionalChecks(pastedMediaStates, pastedTransitions))
				{
					legalPaste = false;
				}

				if (!legalPaste)
				{
					UndoMgr.UndoLastCommand();
					return;
				}

				// Expands the pasted states through _playlist.GetMediaStates so that states nested
				// in pasted super states are renamed as well.
				ObservableCollection<MediaState>	allMediaStates = GetAllMediaStates(pastedMediaStates);

				// One dictionary is built from the pasted states and one from the whole playlist.
				// BuildMediaDictionary throws on a duplicate name, and that exception propagates
				// to the caller's catch.
				var existingNamesDictionary = BuildMediaDictionary(allMediaStates);
				var allMediaStatesDictionary = BuildMediaDictionary(_playlist.AllMediaStates);

				var nameMapping = new Dictionary<string, string>();

				// When GetUniqueMediaStateName returns a different name, the old→new pair is
				// recorded and the state and its playlist item's FileName are both renamed.
				// Example: if pasting "Intro" into a playlist that already has "Intro" yields a
				// new name N, then nameMapping["Intro"] becomes N.
				foreach (MediaState mediaState in allMediaStates)
				{
					string uniqueMediaStateName = _playlist.GetUniqueMediaStateName(mediaState.Name, existingNamesDictionary, allMediaStatesDictionary);

					if (uniqueMediaStateName != mediaState.Name)
					{
						nameMapping.Add(mediaState.Name, uniqueMediaStateName);
						mediaState.Name = uniqueMediaStateName;

						if (mediaState.MediaPlaylistItem != null)
						{
							mediaState.MediaPlaylistItem.FileName = uniqueMediaStateName;
						}
					}
				}

				// Transitions name their source and target states, including conditional targets,
				// so each name is rewritten to point at the renamed copy rather than an existing
				// state with the same old name.
				foreach (Transition transition in pastedTransitions)
				{
					if (nameMapping.ContainsKey(transition.SourceMediaStateName))
					{
						transition.SourceMediaStateName = nameMapping[transition.SourceMediaStateName];
					}

					if (nameMapping.ContainsKey(transition.TargetMediaStateName))
					{
						transition.TargetMediaStateName = nameMapping[transition.TargetMediaStateName];
					}

					foreach (ConditionalTarget conditionalTarget in transition.ConditionalTargets)
					{
						if (conditionalTarget.TargetMediaStateName != null && nameMapping.ContainsKey(conditionalTarget.TargetMediaStateName))
						{
							conditionalTarget.TargetMediaStateName = nameMapping[conditionalTarget.TargetMediaStateName];
						}
					}
				}

				// Menu items name their target states too.
				foreach (MediaState mediaState in allMediaStates)
				{
					InteractiveMenuPlaylistItem menu = mediaState.MediaPlaylistItem as InteractiveMenuPlaylistItem;
					if (menu != null && menu.InteractiveMenuItems != null)
					{
						foreach (InteractiveMenuItem menuItem in menu.InteractiveMenuItems)
						{
							if (menuItem.TargetMediaStateName != null && nameMapping.ContainsKey(menuItem.TargetMediaStateName))
							{
								menuItem.TargetMediaStateName = nameMapping[menuItem.TargetMediaStateName];
							}
						}
					}
				}

				// Graphics are added only for the top-level pasted states, which are the ones
				// shown at the current level.
				foreach (MediaState mediaState in pastedMediaStates)
				{
					mediaState.AddGraphicsToCanvas(_mainWindow.interactiveCanvas);
				}

				// If the current view was empty, the first pasted state becomes the initial state.
				if ((AllDisplayedMediaStates.Count == 0) && (pastedMediaStates.Count > 0))
				{
					InitialMediaState = pastedMediaStates[0];
					pastedMediaStates[0].InitialState = true;
				}

				foreach (MediaState mediaState in pastedMediaStates)
				{
					AllDisplayedMediaStates.Add(mediaState);
				}

				// Matching runs after all name rewrites and after the pasted states join
				// AllDisplayedMediaStates.
				_playlist.MatchTransitions(pastedTransitions);
				_playlist.MatchInteractiveMenuStates(pastedMediaStates);

				// Graphics for every outgoing transition are created in one pass before any
				// transition is drawn in the next.
				foreach (MediaState mediaState in pastedMediaStates)
				{
					foreach (Transition transition in mediaState.TransitionsOut)
					{
						transition.CreateGraphics(_mainWindow.interactiveCanvas);
					}
				}

				foreach (MediaState mediaState in pastedMediaStates)
				{
					foreach (Transition transition in mediaState.TransitionsOut)
					{
						DrawEvent(transition, false);
					}
				}

				// SelectAdditionalMediaState takes a position in AllDisplayedMediaStates, so
				// positions are mapped first. Example: with 3 existing states and 2 pasted ones,
				// positions 3 and 4 are selected.
				int index = 0;
				Dictionary<MediaState, int>	mediaStateMap = new Dictionary<MediaState, int>();

				foreach (MediaState mediaState in AllDisplayedMediaStates)
				{
					mediaStateMap.Add(mediaState, index++);
				}

				foreach (MediaState mediaState in pastedMediaStates)
				{
					if (mediaStateMap.ContainsKey(mediaState))
					{
						SelectAdditionalMediaState(mediaStateMap[mediaState]);
					}
				}

				UpdateMediaStateSelectionGraphics();
				RefreshGraphics();

				// Cleared just before the merge so that Paste's report lists only what this paste
				// added.
				_metadataCreatedDuringPaste.Clear();

				// Check consistency with sign data.
				var mergedUserVariables = Sign.CurrentSign.UserVariableSet.UserVariables;

				foreach (KeyValuePair<string, UserVariable> kvp in selectedStatesMetadata.UserVariableSet.UserVariables)
				{
					if (!mergedUserVariables.ContainsKey(kvp.Key))
					{
						mergedUserVariables.Add(kvp.Key, kvp.Value);
						_metadataCreatedDuringPaste.AddedUserVariables.Add(kvp.Key);
					}
				}

				var mergedLiveDataFeeds = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds;

				foreach (KeyValuePair<string, LiveDataFeed> kvp in selectedStatesMetadata.LiveDataFeedSet.LiveDataFeeds)
				{

					if (!mergedLiveDataFeeds.ContainsKey(kvp.Key))
					{
						mergedLiveDataFeeds.Add(kvp.Key, kvp.Value);
						_metadataCreatedDuringPaste.AddedLiveDataFeeds.Add(kvp.Key);
					}
				}

				var mergedHTMLSites = Sign.CurrentSign.HTMLSiteSet.HTMLSites;

				foreach (KeyValuePair<string, HTMLSite> kvp in selectedStatesMetadata.HTMLSiteSet.HTMLSites)
				{

					if (!mergedHTMLSites.ContainsKey(kvp.Key))
					{
						mergedHTMLSites.Add(kvp.Key, kvp.Value);
						_metadataCreatedDuringPaste.AddedHTMLSites.Add(kvp.Key);
					}
				}

				var mergedPresentationIdentifiers = Sign.CurrentSign.PresentationIdentifierSet.PresentationIdentifiers;

				foreach (KeyValuePair<string, PresentationIdentifier> kvp in selectedStatesMetadata.PresentationIdentifierSet.PresentationIdentifiers)
				{

					if (!mergedPresentationIdentifiers.ContainsKey(kvp.Key))
					{
						mergedPresentationIdentifiers.Add(kvp.Key, kvp.Value);
						_metadataCreatedDuringPaste.AddedSwitchPresentations.Add(kvp.Key);
					}
				}

				// Plugins are kept in a list, so presence is checked by name through
				// GetScriptPlugin instead of by a dictionary key.
				ScriptPluginSet		signScriptPluginSet = Sign.CurrentSign.ScriptPluginSet;
				List<ScriptPlugin>	mergedScriptPlugins = signScriptPluginSet.ScriptPlugins;

				foreach (ScriptPlugin scriptPlugin in selectedStatesMetadata.ScriptPluginSet.ScriptPlugins)
				{

					if (signScriptPluginSet.GetScriptPlugin(scriptPlugin.Name) == null)
					{
						mergedScriptPlugins.Add(scriptPlugin);
						_metadataCreatedDuringPaste.AddedScriptPlugins.Add(scriptPlugin.Name);
					}
				}
			}
		}

		/// <summary>
		/// Collects the given states together with whatever _playlist.GetMediaStates adds for each
		/// one into a single collection.
		/// </summary>
		private ObservableCollection<MediaState> GetAllMediaStates(List<MediaState> mediaStates)
		{
			ObservableCollection<MediaState>	allMediaStates = new ObservableCollection<MediaState>();

			foreach (MediaState mediaState in mediaStates)
			{
				_playlist.GetMediaStates(mediaState, allMediaStates);
			}

			return allMediaStates;
		}

		/// <summary>
		/// Indexes states by Name using Add, so two states with the same name cause an
		/// ArgumentException.
		/// </summary>
		private Dictionary<string,MediaState> BuildMediaDictionary(ObservableCollection<MediaState> mediaStates)
		{
			Dictionary<string,MediaState>	dictionary = new Dictionary<string, MediaState>();

			foreach (MediaState mediaState in mediaStates)
			{
				dictionary.Add(mediaState.Name, mediaState);
			}

			return dictionary;
		}
	}
}
