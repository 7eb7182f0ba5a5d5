/*
 * Edits a tagged playlist stored on the network server: a list of tag rules joined by AND or OR, a
 * content sort order and an ordered content list, all shown in controls of the main window.
 * Initialize binds the rule collection and the content collection to the window's lists, and it
 * must run before the other members, which reach the window through _mainWindow. New and Open
 * reset or load the model and then snapshot it into _baseTaggedPlaylist. Dirtiness is a comparison
 * against that snapshot, and each successful save takes a new one. BuildMediaRule and GetOrderTag
 * turn the current controls into the rule text and order text that both saving and the preview
 * query send to the server. The Loaded and SelectionChanged handlers keep each rule's combo boxes
 * and value panels in step with its tag type and operator, and drag and drop reorders the content
 * list whose order gets saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Runtime.Serialization.Json;

using System.Windows.Media;
using System.Collections.ObjectModel;

using Microsoft.Win32;

using Newtonsoft.Json;

namespace BrightAuthor
{
	/// <summary>
	/// One instance is shared through GetInstance, so the model, its snapshot and the bound
	/// collections persist across New, Open and Save.
	/// </summary>
	public class TaggedPlaylistEditor
	{
		/// <summary>
		/// Main window whose controls this class reads and writes; null until Initialize runs,
		/// which the radio-button and order-combo handlers test for.
		/// </summary>
		private Window1 _mainWindow;
		/// <summary>
		/// The playlist being edited. Its BAMediaRules collection is the ItemsSource of
		/// lvMediaRules, so it is cleared and filled in place rather than replaced.
		/// </summary>
		private TaggedPlaylist _taggedPlaylist;
		/// <summary>
		/// Snapshot of _taggedPlaylist taken after Initialize, New, a completed Open and each
		/// successful save; TaggedPlaylistIsDirty compares against it.
		/// </summary>
		private TaggedPlaylist _baseTaggedPlaylist;
		/// <summary>
		/// Server copy of the last opened playlist; its Id is what the approve button acts on. Null
		/// until Open has fetched one.
		/// </summary>
		private BrightAuthor.CalveTor.TaggedPlaylist _openTaggedPlaylist;

        private static TaggedPlaylistEditor _instance = null;

        /// <summary>
        /// Content item selected in lbTPLContents, the item a drag carries; null when nothing is
        /// selected.
        /// </summary>
        private BSNAPIContentData _selectedTaggedPlaylistItem;

        public TaggedPlaylistEditor()															 
		{
		}

		public TaggedPlaylist TaggedPlaylist 
		{
			get { return _taggedPlaylist; }
		}

		/// <summary>
		/// Creates the instance on the first call and returns that same one afterwards.
		/// </summary>
		public static TaggedPlaylistEditor GetInstance()
		{
			if (_instance == null) {
				_instance = new TaggedPlaylistEditor();
			}
			return _instance;
		}

		public void Initialize()
		{
			_mainWindow = Window1.GetInstance();

			// Starts with an unnamed, empty model and snapshots it, so a fresh editor is not
			// dirty.
			_taggedPlaylist = new TaggedPlaylist("");
			_baseTaggedPlaylist = _taggedPlaylist.Copy();

			// The content collection is cleared rather than recreated, keeping the instance that
			// is bound below.
			_contentDataList.Clear();

			UpdateWindowTitle();

			_mainWindow.lvMediaRules.ItemsSource = _taggedPlaylist.BAMediaRules;
            _mainWindow.lbTPLContents.ItemsSource = _contentDataList;

            TagRules.InitializeTagRules();
		}

		public bool TaggedPlaylistIsDirty()
		{
			// a rule value still being typed counts too
			TextBox textBox = FocusManager.GetFocusedElement(_mainWindow) as TextBox;
			// UpdateSource writes the focused text box's pending text into its bound BAMediaRule
			// property; only text boxes whose DataContext is a rule are flushed.
			if (textBox != null && textBox.DataContext is BAMediaRule) textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			// Dirty means TaggedPlaylist.IsEqual finds the model different from the last snapshot.
			return !_taggedPlaylist.IsEqual(_baseTaggedPlaylist);
		}
	
		/// <summary>
		/// Returns true when the current playlist may be dropped: it is clean, the user answers No,
		/// or the user answers Yes and the save succeeds. Cancel, or Yes followed by a failed or
		/// cancelled save, returns false, and the callers then stop.
		/// </summary>
		public bool ProceedWithClose()
		{
			if (TaggedPlaylistIsDirty()) {
				MessageBoxResult result = MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("SaveChangesTaggedPlaylist"), _taggedPlaylist.Name), "BrightAuthor", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
				if (result == MessageBoxResult.Yes) {
					return ExecuteSave();                        
				} else if (result == MessageBoxResult.Cancel) {
					return false;
				}
			}

			return true;
		}

		public void Display()
		{			
			// The tags rules and the content order choose from are the content's tags on the network.
			_allTagSpecs.Clear();
			// Each tag spec from the server is split into its name, a friendly name and its data
			// type; the list is rebuilt on every call, so the combos see the tags as they are now.
			foreach (string tagSpec in BSNAPIInterface.GetAllContentTagNames())
			{
				string tagName = TagUtils.GetTagNameFromTagSpec(tagSpec);
				_allTagSpecs.Add(new BATagSpec { Name = tagName, FriendlyName = TagUtils.GetFriendlyTagName(tagName), Type = TagUtils.GetDataTagTypeFromTagSpec(tagSpec) });
			}

			// The order combo is refilled from the new tag list and reset to its first entry.
			PopulateContentOrderTags();
		}

		public void UpdateWindowTitle()
		{
			if (String.IsNullOrEmpty(_taggedPlaylist.Name)) {
				_mainWindow.Title = "BrightAuthor";
			} else {
				_mainWindow.Title = _taggedPlaylist.Name + " - BrightAuthor";
			}
		}

		public void btnNewTaggedPlaylist_Clicked()
		{
			if (!ProceedWithClose()) {
				return;
			}
				
			TaggedPlaylistDlg dlg = new TaggedPlaylistDlg(false);
			dlg.Owner = _mainWindow;

			if (dlg.ShowDialog() == true) {			
				// the network's tags as they are now, for the rules and the content order
				Display();
				_taggedPlaylist.Name = dlg.TaggedPlaylistName;
				UpdateWindowTitle();

				// Rules and content are cleared in place because the window lists are bound to
				// these collections; preview is disabled since there is nothing to preview yet.
				_taggedPlaylist.BAMediaRules.Clear();
				_contentDataList.Clear();
				_mainWindow.btnApproveChangesToTPL.Visibility = Visibility.Collapsed;
				SetTPLPreviewButtonEnabled(false);
				// Snapshot after the reset, so the new empty playlist starts clean.
				_baseTaggedPlaylist = _taggedPlaylist.Copy();
			}
		}

		public void btnOpenTaggedPlaylist_Clicked()
		{
			if (!ProceedWithClose()) {
				return;
			}
				
			OpenTaggedPlaylistDlg dlg = new OpenTaggedPlaylistDlg();
			dlg.Owner = _mainWindow;

			if (dlg.ShowDialog() == true) {
				// Display runs before the rules are rebuilt, so the tag combo that loads for each
				// rule finds the network tags.
				Display();
				string taggedPlaylistName = dlg.TaggedPlaylistName;

				try {
					PleaseWaitDlg waitDlg = new PleaseWaitDlg();
					waitDlg.Owner = _mainWindow;
					waitDlg.Show();

					_openTaggedPlaylist = null;

					try {
						_openTaggedPlaylist = BSNAPIInterface.GetTaggedPlaylist(taggedPlaylistName);
					} catch (Exception) {
						waitDlg.Close();
						MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoOpenTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}

					_taggedPlaylist.Name = _openTaggedPlaylist.Name;
					UpdateWindowTitle();

					// The approve button shows only when the server reports changes waiting for
					// approval.
					_mainWindow.btnApproveChangesToTPL.Visibility = _openTaggedPlaylist.WaitingForApprove ? Visibility.Visible : Visibility.Collapsed;

					// The stored rule text is parsed into rule and condition items. Each
					// ClientRule becomes a BAMediaRule, and each ClientCondition sets the All/Any
					// radio buttons, so with several conditions the last one decides.
					List<ClientBase> Rules = TagRulesParser.GetInstance().ParseRules(_openTaggedPlaylist.Rule);
					_taggedPlaylist.BAMediaRules.Clear();

					foreach (ClientBase Rule in Rules)
					{
						if (Rule is ClientRule)
						{
							ClientRule clientRule = Rule as ClientRule;
							string Operator		= clientRule.Operator;
							string TagName		= clientRule.Tag;
							DataType TagType	= clientRule.TagType;
							List<string> Values = clientRule.Values;

							BAMediaRule baMediaRule = CreateMediaRule();

							baMediaRule.TagSpec.Name = TagName;
							baMediaRule.TagSpec.FriendlyName = TagUtils.GetFriendlyTagName(TagName);
							baMediaRule.TagSpec.Type = TagType;
							// The operator is looked up among all known tag rules; it must be set
							// before SetMediaRuleValues, which branches on its SPTagValueName and
							// MaxListValues.
							baMediaRule.TagRule = TagUtils.GetTagRuleFromClientRule(TagRules.AllTagRules, clientRule);

							SetMediaRuleValues(baMediaRule, Values);

							_taggedPlaylist.BAMediaRules.Add(baMediaRule);
						}
						else if (Rule is ClientCondition)
						{
							// Only "and", in any letter case, selects All; any other condition
							// text selects Any.
							bool bAllConditions = ((Rule as ClientCondition).Condition.ToLower() == "and");
							_mainWindow.rbTaggedPlaylistAll.IsChecked = bAllConditions;
							_mainWindow.rbTaggedPlaylistAny.IsChecked = !bAllConditions;
						}
					}

					// An empty order tag leaves the order combo at the first tag, as Display
					// selected it.
					if (!String.IsNullOrEmpty(_openTaggedPlaylist.OrderTag)) SetContentOrderTag(_openTaggedPlaylist.OrderTag);

					// get content
					List<int> contentIds = new List<int>();

					// Content ids keep the server's order, which becomes the preview order and so
					// the saved order.
					foreach (var content in _openTaggedPlaylist.Content)
					{
						contentIds.Add(content.ContentId);
					}

					List<BrightAuthor.CalveTor.Content> contents = null;

					try {
						 contents = BSNAPIInterface.GetSpecifiedContent(contentIds);
					} catch (Exception) {
						waitDlg.Close();
						MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoRetrieveContent"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}

					// A non-empty list is shown as fetched; if the playlist has no content,
					// UpdatePreview instead queries the server with the rebuilt rule.
					UpdatePreview(contents);
					waitDlg.Close();
				} catch (Exception) {
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoOpenTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
				}

				// Reached after success or after an exception caught by the outer handler; the two
				// inner failure paths return before this, leaving the earlier snapshot.
				_baseTaggedPlaylist = _taggedPlaylist.Copy();
			}
		}

		/// <summary>
		/// Approves the last opened playlist on the server, so Open must have set
		/// _openTaggedPlaylist. A false result and an exception show the same error and leave the
		/// button visible.
		/// </summary>
		public void btnApproveChangesToTPL_Clicked()
		{
			List<int> tplIds = new List<int>();

			tplIds.Add(_openTaggedPlaylist.Id);

			try 
			{
				if (BSNAPIInterface.ApproveTaggedPlaylists(tplIds)) {
					_mainWindow.btnApproveChangesToTPL.Visibility = Visibility.Collapsed;
				} else {
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoApproveChangesTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			} 
			catch (Exception) {
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoApproveChangesTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Copies the parsed value strings of one rule into the BAMediaRule's fields, chosen by the
		/// tag type's name in lower case and by the operator's value panel. The list layout follows
		/// the panel: a range gives [start, end], a last-date rule gives [unit, duration, date],
		/// and other rules give one value or a list.
		/// </summary>
		private void SetMediaRuleValues(BAMediaRule baMediaRule, List<string> values)
		{
			string allValues = string.Empty;

			switch (baMediaRule.TagSpec.Type.ToString().ToLower()) 
			{
			case "datetime":
				if (baMediaRule.TagRule.SPTagValueName == "spRangeValue") {
					// convert Start DateTime
					DateTime rangeStartDateTime = DateTime.Parse(values[0]);
					// Dates are reparsed and written in the fixed format that BuildMediaRule also
					// writes, so a loaded rule keeps one form.
					baMediaRule.RangeStartValue = rangeStartDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

					// convert End DateTime
					DateTime rangeEndDateTime = DateTime.Parse(values[1]);
					baMediaRule.RangeEndValue = rangeEndDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");
				} else if (baMediaRule.TagRule.SPTagValueName == "spLastDateValue") {
					// For a last-date rule the incoming order is unit, duration, date, mapped onto
					// three separate fields.
					baMediaRule.LastDateDateValue = values[2];
					baMediaRule.DateUnitValue = values[0];
					baMediaRule.LastDateDurationValue = values[1];
				} else {
					DateTime singleValueDateTime = DateTime.Parse(values[0]);
					baMediaRule.SingleValue = singleValueDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");
				}

				break;
			case "boolean":
				// For a boolean tag the value picks the operator: "false" in any letter case
				// selects the second boolean operator, anything else the first. BuildMediaRule
				// writes no value for booleans, so this choice carries it.
				baMediaRule.TagRule = TagRules.TagRuleBooleanOperators[values[0].ToLower() == "false" ? 1 : 0];
				break;
			case "number":
				if (baMediaRule.TagRule.SPTagValueName == "spRangeValue") {
					baMediaRule.RangeStartValue = values[0];
					baMediaRule.RangeEndValue = values[1];
				} else if (baMediaRule.TagRule.MaxListValues > 1) {
					int i = 0;

					foreach (string val in values)
					{
						allValues += val;
						
						if (i < (values.Count - 1))
						{
							allValues += ",";
						}

						i++;
					}
				
					baMediaRule.SingleValue = allValues;
				} else {
					baMediaRule.SingleValue = values[0];
				}

				break;
			case "string":
				// Same joining as for numbers; a single-value operator takes only the first item.
				if (baMediaRule.TagRule.MaxListValues > 1) {
					int i = 0;

					foreach (string val in values)
					{
						allValues += val;
						
						if (i < (values.Count - 1))
						{
							allValues += ",";
						}

						i++;
					}
				
					baMediaRule.SingleValue = allValues;
				} else {
					allValues = values[0];
					baMediaRule.SingleValue = allValues;
				}

				break;
			}
		}

		/// <summary>
		/// Turns a comma-separated string into a literal for the rule. Example: "a, b" with quote '
		/// gives ('a','b'); a single "a" gives 'a' with no parentheses unless the operator takes a
		/// list, as the rule parser reads it. Each part is trimmed.
		/// </summary>
		private string ConvertValues(string inputValues, string quoteChar, bool list)
		{
			String convertedValues = string.Empty;

			string[] parts = inputValues.Split(',');

			// Several parts always produce a parenthesized list even when list is false, so list
			// only matters for a single part. Example with an empty quote: "7" with list true
			// gives (7).
			if (parts.Length > 1 || list)
			{
				convertedValues += "(";

				bool bFirst = true;

				foreach (string part in parts)
				{
					if (!bFirst)
					{
						convertedValues += ",";
					}

					convertedValues += quoteChar + part.Trim() + quoteChar;

					bFirst = false;
				}

				convertedValues += ")";
			}
			else 
			{
				// The single value is trimmed as a whole, so an empty input gives just the two
				// quote characters.
				convertedValues += quoteChar + inputValues.Trim() + quoteChar;
			}

			return convertedValues;
		}
        /// <summary>
        /// Builds the rule text from every BAMediaRule in list order, joined by AND when the All
        /// radio button is checked and by OR otherwise. Each rule is written as &lt;tag&gt;, its
        /// Operator and a value shaped by type and panel. Example: two string rules with Any
        /// checked give "&lt;A&gt; op1 'x' OR &lt;B&gt; op2 'y'", where op1 and op2 are the rules'
        /// Operator text. With no rules the result is an empty string.
        /// </summary>
        private string BuildMediaRule()
        {
            string tagRule = string.Empty;
            string expressionOperator = "OR";

            if (_mainWindow.rbTaggedPlaylistAll.IsChecked.Value)
            {
                expressionOperator = "AND";
            }

            bool first = true;

            foreach (var baMediaRule in _taggedPlaylist.BAMediaRules)
            {
                string tagName = baMediaRule.TagSpec.Name;
                DataType tagType = baMediaRule.TagSpec.Type;
                TagRule tagRule_ = baMediaRule.TagRule;

                if (!first)
                {
                    tagRule += " " + expressionOperator + " ";
                }

                // A space follows the operator, and each value form below is appended directly
                // after it.
                tagRule += "<" + tagName + "> " + tagRule_.Operator + " ";

                switch (tagType)
                {
                    case DataType.String:
                        if (tagRule_.MaxListValues > 1)
                        {
                            // For the contains operator a single value is written as 'x' with no
                            // parentheses; every other list operator always gets a parenthesized
                            // list.
                            tagRule += ConvertValues(baMediaRule.SingleValue, "'", tagRule_.ALROVIKOperator != "contains");
                        }
                        else
                        {
                            tagRule += "'" + baMediaRule.SingleValue + "'";
                        }

                        break;
                    case DataType.Number:
                        if (tagRule_.SPTagValueName == "spRangeValue")
                        {
                            // A numeric range is written unquoted as start AND end, e.g. 1 AND 5.
                            tagRule += baMediaRule.RangeStartValue + " AND " + baMediaRule.RangeEndValue;
                        }
                        else if (tagRule_.MaxListValues > 1)
                        {
                            // Numbers in a list stay unquoted: "1,2,3" becomes (1,2,3).
                            tagRule += ConvertValues(baMediaRule.SingleValue, "", true);
                        }
                        else
                        {
                            tagRule += baMediaRule.SingleValue;
                        }

                        break;
                    case DataType.DateTime:
                        if (tagRule_.SPTagValueName == "spRangeValue")
                        {
                            DateTime rangeStartDateTime, rangeEndDateTime;
                            // If a stored date does not parse, TryParse leaves DateTime.MinValue,
                            // and that value is formatted into the rule.
                            DateTime.TryParse(baMediaRule.RangeStartValue, out rangeStartDateTime);
                            string rangeStartValue = rangeStartDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

                            DateTime.TryParse(baMediaRule.RangeEndValue, out rangeEndDateTime);
                            string rangeEndValue = rangeEndDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

                            tagRule += "'" + rangeStartValue + "' AND '" + rangeEndValue + "'";
                        }
                        else if (tagRule_.SPTagValueName == "spLastDateValue")
                        {
                            DateTime lastDateDateTime;
                            DateTime.TryParse(baMediaRule.LastDateDateValue, out lastDateDateTime);
                            string lastDateValue = lastDateDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

                            // A last-date rule is written as (unit, duration, 'date'), with only
                            // the date quoted and reformatted.
                            tagRule += "(" + baMediaRule.DateUnitValue + ", " + baMediaRule.LastDateDurationValue + ", '" + lastDateValue + "')";
                        }
                        else
                        {
                            DateTime singleValueDateTime;
                            DateTime.TryParse(baMediaRule.SingleValue, out singleValueDateTime);
                            string singleValue = singleValueDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

                            tagRule += "'" + singleValue + "'";
                        }

                        break;
                    case DataType.Boolean:
                        // Nothing follows the operator for a boolean tag; which boolean operator
                        // was picked carries true or false.
                        break;
                }

                first = false;
            }

            return tagRule;
        }

		/// <summary>
		/// Converts the content list, in its shown order, into server playlist entries, each with a
		/// fixed display duration of five seconds. An empty list returns null rather than an empty
		/// list, so the saved playlist's Content is then null.
		/// </summary>
		private List<BrightAuthor.CalveTor.TaggedPlaylistContent> GetOrderedTaggedPlaylistContent(ObservableCollection<BSNAPIContentData> contentDataList)
		{
			var orderedTaggedPlaylistContent = new List<BrightAuthor.CalveTor.TaggedPlaylistContent>();

			if (contentDataList.Count == 0) {
				return null;
			}

			foreach (var contentData in contentDataList)
			{
				BrightAuthor.CalveTor.TaggedPlaylistContent taggedPlaylistContent = new BrightAuthor.CalveTor.TaggedPlaylistContent();
				taggedPlaylistContent.ContentId = contentData.Content.Id;
				taggedPlaylistContent.FileName = contentData.Content.FileName;
				taggedPlaylistContent.DisplayDuration = new TimeSpan(0, 0, 5);            

				orderedTaggedPlaylistContent.Add(taggedPlaylistContent);
			}

			return orderedTaggedPlaylistContent;
		}

		/// <summary>
		/// Sends the current model to the server under taggedPlaylistName: a negative id creates a
		/// new playlist, and any other id updates that one. It returns true only after a successful
		/// create or update, a new snapshot and the saved message; on failure it shows the matching
		/// error and returns false with the snapshot unchanged.
		/// </summary>
		private bool SaveTaggedPlaylist(int existingTaggedPlaylistId, string taggedPlaylistName)
		{
			bool bOutputSavedAsMessage = true;
			PleaseWaitDlg waitDlg = new PleaseWaitDlg();
			waitDlg.Owner = _mainWindow;
			waitDlg.Show();

			BrightAuthor.CalveTor.TaggedPlaylist taggedPlaylist = new BrightAuthor.CalveTor.TaggedPlaylist();

			taggedPlaylist.Name = taggedPlaylistName;
			// Every save carries this fixed contents path and a time-to-live of 300 seconds, five
			// minutes.
			taggedPlaylist.ContentsVirtualPath = @"\Shared\Incoming\";
			// Rule and order text are built from the window controls at save time.
			taggedPlaylist.Rule = BuildMediaRule();
			taggedPlaylist.OrderTag = GetOrderTag();
			taggedPlaylist.TTL = new TimeSpan(0, 0, 300);

			List<BrightAuthor.CalveTor.TaggedPlaylistContent> orderedTaggedPlaylistContent = GetOrderedTaggedPlaylistContent(_contentDataList);
			taggedPlaylist.Content = orderedTaggedPlaylistContent;

			if (existingTaggedPlaylistId < 0) {
				try {
					BSNAPIInterface.CreateTaggedPlaylist(taggedPlaylist);
				} catch (Exception) {
					waitDlg.Close();
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoCreateTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}
			} else {
				taggedPlaylist.Id = existingTaggedPlaylistId;

				try {
					// For an update, the server's boolean becomes the return value. A false one is
					// a failed save: the error is shown and the base copy is left as it was.
					bOutputSavedAsMessage = BSNAPIInterface.UpdateTaggedPlaylist(taggedPlaylist);
				} catch (Exception) {
					waitDlg.Close();
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoUpdateTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}

				if (!bOutputSavedAsMessage) {
					waitDlg.Close();
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoUpdateTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}
			}

			// This snapshot is taken under the current model name; ExecuteSaveAs changes the name
			// afterwards and so snapshots again.
			_baseTaggedPlaylist = _taggedPlaylist.Copy();

			waitDlg.Close();
			MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TaggedPlaylistSaved"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Information);

			return bOutputSavedAsMessage;
		}

		/// <summary>
		/// Saves under the current name, choosing create or update by asking the server for the id
		/// of a playlist with that name. A name equal to the empty string goes through Save As
		/// instead.
		/// </summary>
		public bool ExecuteSave()
		{
			if (_taggedPlaylist.Name == string.Empty) {
				return ExecuteSaveAs();
			}

			int existingTaggedPlaylistId = -1;

			try {
				Mouse.OverrideCursor = Cursors.Wait;
				existingTaggedPlaylistId = BSNAPIInterface.GetTaggedPlaylistId(_taggedPlaylist.Name);
				// The wait cursor is cleared on both the success path and the error path.
				Mouse.OverrideCursor = null;
			} catch (Exception) {
				Mouse.OverrideCursor = null;
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoRetrieveTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			return SaveTaggedPlaylist(existingTaggedPlaylistId, _taggedPlaylist.Name);
		}

		/// <summary>
		/// Asks for a name, prefilled with the current one, and saves under it; an existing
		/// playlist of that name is overwritten only after the user confirms. Returns false when
		/// the dialog is cancelled, the id lookup fails, the overwrite is declined or the save
		/// fails.
		/// </summary>
		public bool ExecuteSaveAs()
		{
			bool bOutputSavedAsMessage = false;

			TaggedPlaylistDlg dlg = new TaggedPlaylistDlg(true);
			dlg.TaggedPlaylistName = _taggedPlaylist.Name;
			dlg.Owner = _mainWindow;

			if (dlg.ShowDialog() == true) {
				string taggedPlaylistName = dlg.TaggedPlaylistName;

				int existingTaggedPlaylistId = -1;

				try {
					Mouse.OverrideCursor = Cursors.Wait;
					existingTaggedPlaylistId = BSNAPIInterface.GetTaggedPlaylistId(taggedPlaylistName);
					Mouse.OverrideCursor = null;
				} catch (Exception) {
					Mouse.OverrideCursor = null;
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoRetrieveTaggedPlaylist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}

				// A non-negative id means the name is already taken on the server.
				if (existingTaggedPlaylistId >= 0) {
					MessageBoxResult result = MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("OverwriteTaggedPlaylist"), taggedPlaylistName), "BrightAuthor", MessageBoxButton.YesNo, MessageBoxImage.Question);

					if (result != MessageBoxResult.Yes) {
						return false;
					}

					bOutputSavedAsMessage = SaveTaggedPlaylist(existingTaggedPlaylistId, taggedPlaylistName);
				} else {
					bOutputSavedAsMessage = SaveTaggedPlaylist(-1, taggedPlaylistName);
				}

				if (bOutputSavedAsMessage) {
					// On success the new name is adopted and snapshotted again, since
					// SaveTaggedPlaylist took its snapshot under the old name and the rename would
					// otherwise count as a change.
					_taggedPlaylist.Name = taggedPlaylistName;
					_baseTaggedPlaylist = _taggedPlaylist.Copy();
					UpdateWindowTitle();
				}	
			}

			return bOutputSavedAsMessage;
		}

		public void btnAddMediaRule_Click(object sender, RoutedEventArgs e)
		{
			// The new rule's combos and value panels fill in through the Loaded handlers once the
			// list shows it.
			_taggedPlaylist.BAMediaRules.Add(CreateMediaRule());

			SetTPLPreviewButtonEnabled(true);
		}

		/// <summary>
		/// Builds a blank rule: a String tag with empty names, every value field empty, and TagRule
		/// left unset until the operator combo's selection sets it.
		/// </summary>
		private BAMediaRule CreateMediaRule()
		{
			BATagSpec tagSpec = new BATagSpec
			{
				Name = string.Empty,
				FriendlyName = string.Empty,
				Type = DataType.String
			};

			BAMediaRule baMediaRule = new BAMediaRule
			{
				TagSpec = tagSpec,
				SingleValue = string.Empty,
				RangeStartValue = string.Empty,
				RangeEndValue = string.Empty,
				DateUnitValue = string.Empty,
				LastDateDurationValue = string.Empty,
				LastDateDateValue = string.Empty,
				GPS0Value = string.Empty,
				GPS1Value = string.Empty,
				GPS2Value = string.Empty,
			};

			return baMediaRule;
		}

		public void btnDeleteMediaRule_Click(object sender, RoutedEventArgs e)
		{
			// The delete link's Tag holds the rule it belongs to; other senders are ignored.
			if (sender is Hyperlink) 
			{
				BAMediaRule baMediaRule = (sender as Hyperlink).Tag as BAMediaRule;

				_taggedPlaylist.BAMediaRules.Remove(baMediaRule);

				SetTPLPreviewButtonEnabled(true);
			}
		}

		/// <summary>
		/// Swaps the add button image for the hover image from application resources; MouseLeave
		/// restores the normal one.
		/// </summary>
		public void btnAddMediaRule_MouseEnter(object sender, MouseEventArgs e)
		{
			Image imgOver = (Image) Application.Current.TryFindResource("btn_addNew_over");
			_mainWindow.imgAddMediaRule.Source = imgOver.Source;
		}

		public void btnAddMediaRule_MouseLeave(object sender, MouseEventArgs e)
		{
			Image imgNormal = (Image) Application.Current.TryFindResource("btn_addNew_normal");
			_mainWindow.imgAddMediaRule.Source = imgNormal.Source;
		}

		/// <summary>
		/// Runs when a rule's tag combo appears: stores the combo on the rule, fills it with every
		/// network tag and selects the rule's tag by name. With no match, including a new rule's
		/// empty name, index 0 is selected.
		/// </summary>
		public void cbMediaRuleTagNames_Loaded(object sender, RoutedEventArgs e)
		{
			ComboBox cbTagNames = (ComboBox)sender;

			BAMediaRule baMediaRule = (BAMediaRule)cbTagNames.Tag;

			baMediaRule.cbTagNames = cbTagNames;

			string tagName = baMediaRule.TagSpec.Name;

			int selectedIndex = 0;
			int index = 0;

			cbTagNames.Items.Clear();

			foreach (var tagSpec in _allTagSpecs)
			{
				ComboBoxItem item = new ComboBoxItem();
				item.Tag = tagSpec;
				item.Content = tagSpec.FriendlyName;
				cbTagNames.Items.Add(item);

				if (tagSpec.Name == tagName) 
				{
					selectedIndex = index;
				}

				index++;
			}

			cbTagNames.SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// Copies the chosen tag's name and type into the rule, then rebuilds the operator list for
		/// that type. The friendly name is not copied.
		/// </summary>
		public void cbMediaRuleTagNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox cbTagNames	= (ComboBox)sender;
			ComboBoxItem item  = (ComboBoxItem)cbTagNames.SelectedItem;

			if (item == null) {
				return;
			}

			BAMediaRule baMediaRule = (BAMediaRule)cbTagNames.Tag;

			BATagSpec tagSpec = (BATagSpec)item.Tag;

			baMediaRule.TagSpec.Name		= tagSpec.Name;
			baMediaRule.TagSpec.Type		= tagSpec.Type;

			UpdateCBTagRuleOperators(baMediaRule);
		}

		/// <summary>
		/// Stores the operator combo on the rule so UpdateCBTagRuleOperators can refill it whenever
		/// the tag changes, then fills it now.
		/// </summary>
		public void cbMediaRuleConditions_Loaded(object sender, RoutedEventArgs e)
		{
			ComboBox cbTagRuleOperators = (ComboBox) sender;
			BAMediaRule baMediaRule = (BAMediaRule)cbTagRuleOperators.Tag;
			baMediaRule.cbTagRuleOperators = cbTagRuleOperators;

			UpdateCBTagRuleOperators(baMediaRule);
		}

		/// <summary>
		/// Sets the chosen operator on the rule and shows only the value panel that operator uses.
		/// Panels are updated in the order single, range, last-date, GPS, and the method stops at
		/// the first one not yet loaded, so the preview button is enabled only once all four are
		/// loaded. The boolean panel is not touched here.
		/// </summary>
		public void cbMediaRuleConditions_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox cbTagRuleOperators		= (ComboBox)sender;
			ComboBoxItem item			= (ComboBoxItem)cbTagRuleOperators.SelectedItem;

			if (item == null) {
				return;
			}

			BAMediaRule baMediaRule = (BAMediaRule)cbTagRuleOperators.Tag;
			TagRule tagRule = (TagRule)item.Tag;

			baMediaRule.TagRule			= tagRule;

			if (baMediaRule.SPSingleValue == null) 
			{
				return;
			}

			UpdateSPTagValue(baMediaRule.SPSingleValue, baMediaRule);

			if (baMediaRule.SPRangeValue == null) 
			{
				return;
			}

			UpdateSPTagValue(baMediaRule.SPRangeValue, baMediaRule);

			if (baMediaRule.SPLastDateValue == null) 
			{
				return;
			}

			UpdateSPTagValue(baMediaRule.SPLastDateValue, baMediaRule);

			if (baMediaRule.SPGPSValue == null) 
			{
				return;
			}

			UpdateSPTagValue(baMediaRule.SPGPSValue, baMediaRule);

			SetTPLPreviewButtonEnabled(true);
		}

		/// <summary>
		/// Refills a rule's operator combo with the operators for its tag type; it does nothing
		/// before that combo has loaded.
		/// </summary>
		private void UpdateCBTagRuleOperators(BAMediaRule baMediaRule)
		{
			ComboBox cbTagRuleOperators = baMediaRule.cbTagRuleOperators;

			if (cbTagRuleOperators == null) 
			{
				return;
			}

			TagRule tagRule = baMediaRule.TagRule;

			DataType tagDataType = baMediaRule.TagSpec.Type;

			TagRule[] tagOperatorList = null;

			switch (tagDataType)
			{
				case DataType.String:
					tagOperatorList = TagRules.TagRuleStringOperators;
					break;

				case DataType.Number:
					tagOperatorList = TagRules.TagRuleNumberOperators;
					break;

				case DataType.DateTime:
					tagOperatorList = TagRules.TagRuleDateTimeOperators;
					break;

				case DataType.Boolean:
					tagOperatorList = TagRules.TagRuleBooleanOperators;
					break;
			}

			int selectedIndex = 0;
			int index = 0;

			cbTagRuleOperators.Items.Clear();

			foreach (TagRule tr in tagOperatorList)
			{
				ComboBoxItem item	= new ComboBoxItem();
				item.Content		= tr.FriendlyOperatorName;
				item.Tag			= tr;

				cbTagRuleOperators.Items.Add(item);

				// Operators are matched by ALROVIKOperator, so the previous choice stays selected when
				// it also exists for the new type. Otherwise the first operator is selected.
				if (tagRule != null && tr.ALROVIKOperator == tagRule.ALROVIKOperator) 
				{
					selectedIndex = index;
				}

				index++;
			}

			// If several operators match, the last one is selected, since the loop never stops
			// early.
			cbTagRuleOperators.SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// Each value panel's Loaded handler stores the panel on its rule for later visibility
		/// changes, then shows or hides it for the current operator.
		/// </summary>
		public void spBooleanValue_Loaded(object sender, RoutedEventArgs e)
		{
			StackPanel spTagValue				= (StackPanel)sender;

			BAMediaRule baMediaRule				= (BAMediaRule)spTagValue.Tag;
			baMediaRule.SPBooleanValue			= spTagValue;

			UpdateSPTagValue(spTagValue, baMediaRule);
		}

		public void spSingleValue_Loaded(object sender, RoutedEventArgs e)
		{
			StackPanel spTagValue				= (StackPanel)sender;

			BAMediaRule baMediaRule				= (BAMediaRule)spTagValue.Tag;
			baMediaRule.SPSingleValue			= spTagValue;

			UpdateSPTagValue(spTagValue, baMediaRule);
		}

		public void spRangeValue_Loaded(object sender, RoutedEventArgs e)
		{
			StackPanel spTagValue				= (StackPanel)sender;

			BAMediaRule baMediaRule				= (BAMediaRule)spTagValue.Tag;
			baMediaRule.SPRangeValue			= spTagValue;
			
			UpdateSPTagValue(spTagValue, baMediaRule);
		}

		public void spLastDateValue_Loaded(object sender, RoutedEventArgs e)
		{
			StackPanel spTagValue				= (StackPanel)sender;

			BAMediaRule baMediaRule				= (BAMediaRule)spTagValue.Tag;
			baMediaRule.SPLastDateValue			= spTagValue;
		
			UpdateSPTagValue(spTagValue, baMediaRule);
		}

		public void spGPSValue_Loaded(object sender, RoutedEventArgs e)
		{
			StackPanel spTagValue				= (StackPanel)sender;

			BAMediaRule baMediaRule				= (BAMediaRule)spTagValue.Tag;
			baMediaRule.SPGPSValue				= spTagValue;

			UpdateSPTagValue(spTagValue, baMediaRule);
		}

		/// <summary>
		/// Shows the panel only when its element name equals the operator's SPTagValueName, such as
		/// spRangeValue; a rule with no operator yet leaves the panel as it is.
		/// </summary>
		private void UpdateSPTagValue(StackPanel spTagValue, BAMediaRule baMediaRule)
		{
			TagRule tagRule				= baMediaRule.TagRule;

			if (tagRule == null) 
			{
				return;
			}
			
			if (tagRule.SPTagValueName == spTagValue.Name) 
			{
				spTagValue.Visibility = Visibility.Visible;
			} else 
			{
				spTagValue.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Stores the chosen unit item's Tag string as the rule's date unit, which BuildMediaRule
		/// writes first inside a last-date rule.
		/// </summary>
		public void cbDateUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox cbDateUnit = (ComboBox)sender;

			ComboBoxItem item	= (ComboBoxItem)cbDateUnit.Items[cbDateUnit.SelectedIndex];

			BAMediaRule baMediaRule = (BAMediaRule)cbDateUnit.Tag;
			
			baMediaRule.DateUnitValue	= (string)item.Tag;

			SetTPLPreviewButtonEnabled(true);
		}

		public List<BATagSpec> AllTagSpecs 
		{
			get { return _allTagSpecs; }
		}

		/// <summary>
		/// Passing an empty list makes UpdatePreview query the server with the current rule and
		/// order.
		/// </summary>
		public void TPLUpdatePreview()
		{
			PleaseWaitDlg waitDlg = new PleaseWaitDlg();
			waitDlg.Owner = _mainWindow;
			waitDlg.Show();

			UpdatePreview(new List<BrightAuthor.CalveTor.Content>());

			waitDlg.Close();
		}

		public void txtBoxTagValue_TextChanged()
		{
			SetTPLPreviewButtonEnabled(true);
		}

		private void SetTPLPreviewButtonEnabled(bool enable)
		{
			_mainWindow.btnTPLUpdatePreview.IsEnabled = enable;
		}

		void UpdatePreview(List<BrightAuthor.CalveTor.Content> contents)
		{
			if (contents.Count == 0) 
			{
				string tagRule = BuildMediaRule();

				try {
					string tagOrder = GetOrderTag();
					contents = BSNAPIInterface.GetContent(tagRule, tagOrder);
				} catch (Exception) {
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoRetrieveContent"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
			}

			NetworkMgr networkMgr = NetworkMgr.GetInstance();

			_contentDataList.Clear();
			// Pending thumbnail requests from an earlier preview are dropped before the new
			// content list is built.
			networkMgr.ThumbsToCreate.Clear();

			// NetworkMgr turns the server content into display items with thumbnails, which are
			// then copied into the bound collection.
			PopulateContentDataList(networkMgr.GetALROVIKContentThumbs(contents));

			if (networkMgr.ThumbsToCreate.Count > 0) 
			{
				// Only the first pending thumbnail is requested here.
				networkMgr.GetThumbData(networkMgr.ThumbsToCreate[0]);
			}

            _mainWindow.lbTPLContents.Visibility = (_contentDataList.Count > 0 ? Visibility.Visible : Visibility.Collapsed);

			// The preview now matches the rules, so the button stays disabled until a rule,
			// condition or order changes.
			SetTPLPreviewButtonEnabled(false);
		}

		/// <summary>
		/// Copies items into the existing collection, since lbTPLContents is bound to that
		/// instance.
		/// </summary>
		private void PopulateContentDataList(ObservableCollection<BSNAPIContentData> contentDataList)
		{
			_contentDataList.Clear();

			foreach (var cd in contentDataList)
			{
				_contentDataList.Add(cd);
			}
		}

		/// <summary>
		/// Does nothing until Initialize has set _mainWindow. Records AND on the model and enables
		/// the preview; BuildMediaRule itself reads the radio button.
		/// </summary>
		public void rbTaggedPlaylistAll_Checked()
		{
			if (_mainWindow == null) 
			{
				return;
			}

			SetTPLPreviewButtonEnabled(true);
			_taggedPlaylist.ExpressionOperator = "AND";
		}

		/// <summary>
		/// Same as the All handler, recording OR instead.
		/// </summary>
		public void rbTaggedPlaylistAny_Checked()
		{
			if (_mainWindow == null) 
			{
				return;
			}

			SetTPLPreviewButtonEnabled(true);
			_taggedPlaylist.ExpressionOperator = "OR";
		}

		/// <summary>
		/// Fills the order combo with every network tag and selects the first.
		/// </summary>
		private void PopulateContentOrderTags()
		{
            _mainWindow.cbContentOrderTags.Items.Clear();
			
			foreach (var tagSpec in _allTagSpecs)
			{
				ComboBoxItem item = new ComboBoxItem();
				item.Tag = tagSpec;
				item.Content = tagSpec.FriendlyName;

				_mainWindow.cbContentOrderTags.Items.Add(item);
			}

			_mainWindow.cbContentOrderTags.SelectedIndex = 0;
		}

		/// <summary>
		/// Restores the order controls from a saved order text in the form GetOrderTag produces: a
		/// DESC ending selects index 1 of cbContentOrder, and anything else selects index 0.
		/// </summary>
		private void SetContentOrderTag(string contentOrderTag)
		{
			int tagLocation = 0;

			if (contentOrderTag.EndsWith("DESC")) 
			{
				tagLocation = 4;
				_mainWindow.cbContentOrder.SelectedIndex = 1;
			} 
			else 
			{
				tagLocation = 3;
				_mainWindow.cbContentOrder.SelectedIndex = 0;
			}

			int index = 0;
			int indexOfTag = 0;
			// The tag sits between a one-character lead and a trailing " ASC" or " DESC" plus
			// three more characters, so tagLocation + 3 characters are cut from the end. Example:
			// "<Date> DESC" (11 chars) gives Substring(1, 11 - 7) = "Date". The result is matched
			// against each combo item's tag name, as GetOrderTag writes it, and if nothing matches
			// the first tag is selected.
			string tag = contentOrderTag.Substring(1, contentOrderTag.Length - (tagLocation + 3) );

			foreach(ComboBoxItem item in _mainWindow.cbContentOrderTags.Items)
			{
				if (tag == ((BATagSpec)item.Tag).Name) 
				{
					indexOfTag = index;
					break;
				}

				index++;
			}

			_mainWindow.cbContentOrderTags.SelectedIndex = indexOfTag;
		}

		/// <summary>
		/// Builds the order text as &lt;tag&gt; followed by the Tag of the chosen cbContentOrder
		/// item, e.g. "&lt;Date&gt; DESC"; returns an empty string when no order tag is selected.
		/// </summary>
		private string GetOrderTag()
		{
			string sortOrderSpec = string.Empty;

			int selectedIndex = _mainWindow.cbContentOrderTags.SelectedIndex;

			if (selectedIndex >= 0) {
                ComboBoxItem item = (ComboBoxItem)_mainWindow.cbContentOrderTags.Items[selectedIndex];

				if (item != null) {
					string tag = ((BATagSpec)item.Tag).Name;
					string order = (string)((ComboBoxItem)_mainWindow.cbContentOrder.SelectedValue).Tag;
					return "<" + tag + "> " + order;
				}
			}

			return sortOrderSpec;
		}

		/// <summary>
		/// Records the order on the model; the preview button is enabled only when there is at
		/// least one rule.
		/// </summary>
		public void cbContentOrderTags_SelectionChanged()
		{
			if (_mainWindow == null) 
			{
				return;
			}

			_taggedPlaylist.SortOrderSpec = GetOrderTag();

			if (_mainWindow.lvMediaRules.Items.Count == 0)
			{
				return;
			}

			SetTPLPreviewButtonEnabled(true);
		}

		/// <summary>
		/// Index of the selected content item, -1 when none; the drop handler removes the dragged
		/// item from this index.
		/// </summary>
		private int			_selectedTaggedPlaylistItemIndex = -1;

		/// <summary>
		/// Bound to lbTPLContents by Initialize; its order is the saved content order.
		/// </summary>
		private ObservableCollection<BSNAPIContentData> _contentDataList = new ObservableCollection<BSNAPIContentData>();
		/// <summary>
		/// Network tag specs loaded by Display; the tag combos and the order combo are filled from
		/// it.
		/// </summary>
		private List<BATagSpec> _allTagSpecs = new List<BATagSpec>();

		public void TPLContents_MouseDown(object sender, MouseEventArgs e)
		{
			ListBox lb						= (ListBox)sender;

			ListBoxItem item				= (ListBoxItem)PlaylistCommon.GetObjectDataFromPoint(lb, e.GetPosition(lb));
		}

		/// <summary>
		/// Records the selected index and item that a later drag and drop moves.
		/// </summary>
		public void TPLContents_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListBox lb							= (ListBox)sender;

			_selectedTaggedPlaylistItemIndex	= lb.SelectedIndex;

			if (lb.SelectedItem != null)
			{
				_selectedTaggedPlaylistItem = (BSNAPIContentData)lb.SelectedItem;
                Trace.WriteLine("TPLContents_SelectionChanged, lb.SelectedItem is not null");
			}
			else 
			{
				_selectedTaggedPlaylistItem = null;
                Trace.WriteLine("TPLContents_SelectionChanged, lb.SelectedItem is null");
            }

            Trace.WriteLine("_selectedTaggedPlaylistItemIndex=" + _selectedTaggedPlaylistItemIndex.ToString());
        }

        /// <summary>
        /// While the left button is held over an item, starts a move drag carrying the selected
        /// item; DoDragDrop returns only when the drag ends.
        /// </summary>
        public void TPLItem_MouseMove(object sender, MouseEventArgs e)
        {
            // this is a drag operation
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_selectedTaggedPlaylistItem == null)
                {
                    return;
                }

                DataObject data = new DataObject();
                data.SetData(typeof(BSNAPIContentData), _selectedTaggedPlaylistItem);
                DragDrop.DoDragDrop(_mainWindow.lbTPLContents, data, DragDropEffects.Move);
            }
        }

		/// <summary>
		/// Accepts any drag over the list as a move.
		/// </summary>
		public void TPLItem_DragOver(object sender, DragEventArgs e)
		{
			e.Handled = true;
			e.Effects = DragDropEffects.Move;
		}

        /// <summary>
        /// Moves the selected item to the slot under the drop point. The target is the first item
        /// whose horizontal midpoint lies right of the point and whose bottom edge lies below it;
        /// if no item qualifies, the target is the end of the list.
        /// </summary>
        public void TPLItem_Drop(object sender, DragEventArgs e)
        {
            try
            {
                e.Handled = true;
                e.Effects = DragDropEffects.Move;

                System.Windows.Point currentMousePosition = BrightAuthorUtils.CorrectGetPosition(_mainWindow.lbTPLContents);
                Trace.WriteLine("mouse drop position X,Y =" + currentMousePosition.X.ToString() + ", " + currentMousePosition.Y.ToString());

                int newIndexOfItem = -1;
                int cmX = Convert.ToInt32(currentMousePosition.X);
                int cmY = Convert.ToInt32(currentMousePosition.Y);

                for (int i1 = 0; i1 < _mainWindow.lbTPLContents.Items.Count; i1++)
                {
                    ListBoxItem lvdp = (ListBoxItem)(_mainWindow.lbTPLContents.ItemContainerGenerator.ContainerFromIndex(i1));
                    // where the item shows in the list, as scrolled
                    System.Windows.Point point1 = lvdp.TranslatePoint(new System.Windows.Point(0, 0), _mainWindow.lbTPLContents);
                    System.Windows.Rect bounds = VisualTreeHelper.GetDescendantBounds(lvdp);

                    int pt1X = Convert.ToInt32(point1.X + (bounds.Width / 2));
                    int pt1Y = Convert.ToInt32(point1.Y + (bounds.Height));

                    if ((cmX < pt1X) && (cmY < pt1Y))
                    {
                        newIndexOfItem = i1;
                        break;
                    }
                }

                // this means we're at the end
                if (newIndexOfItem == -1)
                {
                    newIndexOfItem = _mainWindow.lbTPLContents.Items.Count;
                }

                if (newIndexOfItem == _selectedTaggedPlaylistItemIndex)
                {
                    return;
                }

                // Moving down, the removal shifts later items up by one. Example: A B C D E,
                // moving B from index 1 to a drop before E gives 4, then 3; removing B leaves A C
                // D E, and inserting at 3 gives A C D B E.
                if (_selectedTaggedPlaylistItemIndex < newIndexOfItem)
                {
                    newIndexOfItem--;
                }

                var selectedItem = _selectedTaggedPlaylistItem;

                Trace.WriteLine("remove item at index " + _selectedTaggedPlaylistItemIndex.ToString());
                _contentDataList.RemoveAt(_selectedTaggedPlaylistItemIndex);

                Trace.WriteLine("insert item at index " + newIndexOfItem.ToString());
                _contentDataList.Insert(newIndexOfItem, selectedItem);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in TPLItem_Drop");
                Trace.WriteLine(ex.Message);
            }
        }
	}
}
