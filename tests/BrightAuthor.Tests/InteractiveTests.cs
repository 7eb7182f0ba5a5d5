/*
 * Tests for interactive playlists: media states joined by transitions on several event kinds, with
 * entry, exit and transition commands, conditional targets, user-defined events, beacons and
 * presentation identifiers. MakeSign builds one layout of three states, Home, Video and Info,
 * which the tests write and read back, export and import, clone, search for duplicate events or
 * edit through the sign. Tests find states and transitions by position, so the order of adds and
 * Join calls in MakeSign is relied on. Join keeps both ends of a transition in step, and the one
 * test that needs Sign.CurrentSign sets it and clears it in finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Xml;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
    public class InteractiveTests
    {
        /// <summary>
        /// Wraps one BSCommand with one parameter in a FenmeTecCmd marked as entered. For example,
        /// ("SetVariable", "variableName", "visits") gives a command named "setvariable" whose
        /// variableName parameter is visits.
        /// </summary>
        private static FenmeTecCmd Command(string name, string parameterName, string value)
        {
            BSParameter parameter = new BSParameter();
            parameter.ParameterName = parameterName;
            parameter.ParameterValue.SetValue(value);
            BSCommand command = new BSCommand() { Name = name.ToLower() };
            command.Parameters.Add(parameterName, parameter);
            FenmeTecCmd fenmeTecCmd = new FenmeTecCmd() { Name = name, Label = name, DataEntered = true };
            fenmeTecCmd.Commands.Add(command);
            return fenmeTecCmd;
        }

        /// <summary>
        /// Adds the transition to the source's TransitionsOut and, unless the target is null, to
        /// the target's TransitionsIn. A null target is used for the back transition, whose target
        /// is the previous state.
        /// </summary>
        private static Transition Join(MediaState source, BSEvent bsEvent, MediaState target)
        {
            Transition transition = new Transition(source, bsEvent, target, null, "displayLabel", "right");
            source.AddTransitionOut(transition);
            if (target != null)
            {
                target.AddTransitionIn(transition);
            }
            return transition;
        }

        private static SimpleUserEvent Simple(string name, string parameter)
        {
            // The event GetSimpleUserEvent returns is cloned before Parameter is set, so that
            // object is left as it was.
            SimpleUserEvent simpleUserEvent = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent(name).Clone();
            simpleUserEvent.Parameter = parameter;
            return simpleUserEvent;
        }

        /// <summary>
        /// Three states joined by transitions of several event kinds, with commands, a conditional
        /// target and a user-defined event of the sign.
        /// </summary>
        private static Sign MakeSign(out ZonePlaylist playlist)
        {
            Sign sign = new Sign("Kiosk", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "overscanActionSafe");
            ImageZone zone = new ImageZone("Menu", 0, 0, 1920, 1080, "Images", "1", 3);
            sign.ZoneList.Add(zone);
            playlist = zone.AddNewPlaylist("Menu playlist");
            // The playlist is made interactive so that its content is media states and transitions
            // rather than a plain item list.
            playlist.IsInteractive = true;

            UserDefinedEvent either = new UserDefinedEvent() { Name = "Either key" };
            either.UserEvents.Add(Simple("keyboard", "a"));
            either.UserEvents.Add(Simple("remote", "PLAY"));
            // The event is registered on the sign, so transitions read back point at the sign's
            // own instance.
            sign.UserDefinedEvents.Add(either);
            sign.BeaconSet.SetBeacon(new Beacon() { Name = "Lobby", BeaconId = "b9407f30-f5f8-466e-aff9-25556b57fe6d", Data1 = "1", Data2 = "2" });
            // Night is the presentation that the SwitchPresentation command below names.
            sign.PresentationIdentifierSet.PresentationIdentifiers.Add("Night", new PresentationIdentifier() { Name = "Night", Path = @"C:\Presentations\Night.bpf" });

            MediaState home = new MediaState("Home", null, new Point(10, 20), 0);
            MediaState video = new MediaState("Video", null, new Point(200, 20), 1);
            MediaState info = new MediaState("Info", null, new Point(400, 20), 2);
            home.Notes = "first screen";
            home.FenmeTecEntryCmds.Add(Command("SetVariable", "variableName", "visits"));
            video.FenmeTecExitCmds.Add(Command("SendUDP", "message", "done"));
            // States are added in the order Home, Video, Info, which gives the indices 0, 1 and 2
            // that every test uses.
            foreach (MediaState mediaState in new[] { home, video, info })
            {
                playlist.AllTopLevelMediaStates.Add(mediaState);
            }
            playlist.InitialMediaState = home;

            // First out of Home: a timeout of 5 to Video, carrying a transition command.
            Join(home, Simple("timeout", "5"), video).FenmeTecCmds.Add(Command("SwitchPresentation", "presentationName", "Night"));

            BPUserEvent bp = new BPUserEvent(BPType.BP900, BPIndex.B) { ButtonNumber = "3" };
            bp.BPConfiguration = new InputControlPressContinuousConfiguration() { RepeatInterval = "250" };
            // Second out of Home (index 1): BP900 button B, number 3, with a continuous-press
            // repeat of 250, going to Info.
            Transition toInfo = Join(home, bp, info);
            BSParameterValue one = new BSParameterValue();
            one.SetValue("1");
            // When the user variable visits equals 1, this transition goes to Video instead of
            // Info.
            toInfo.ConditionalTargets.Add(new ConditionalTarget()
            {
                VariableName = "visits", VariableType = "userVariable", Operator = "equals",
                VariableValue = one, TargetMediaState = video
            });

            // First out of Video: GPIO 2 going up, back to Home.
            Join(video, new GPIOUserEvent() { ButtonNumber = "2", ButtonDirection = "up" }, home);
            // Second out of Video: a UDP event with no fixed target. It returns to the previous
            // state and stores the input in lastInput.
            Transition back = Join(video, new UDPEvent() { Parameter = "back", Label = "back", Export = true }, null);
            back.TargetMediaStateIsPreviousState = true;
            back.AssignInputToVariable = true;
            back.VariableToAssign = "lastInput";

            TimeClockEvent clock = new TimeClockEvent();
            clock.TimeClockEventSpec = new TimeClockDailyPeriodic() { DaysOfWeek = 62, StartTime = 480, EndTime = 1020, IntervalTime = 30 };
            // Info's transitions in order: the time-clock event to Home, Either key to Home, and
            // the space key to Video.
            Join(info, clock, home);
            // This changes DisplayMode from the "displayLabel" that Join passes, so a non-default
            // value is also written and compared.
            Join(info, either, home).DisplayMode = "displayConnectingLine";
            Join(info, Simple("keyboard", " "), video);
            return sign;
        }

        [Fact]
        public void InteractivePlaylistInThePresentationFileReadsBackEqual()
        {
            ZonePlaylist playlist;
            Sign sign = MakeSign(out playlist);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bpf");
            try
            {
                sign.WriteToFile(path);
                PresentationOpenResult result = new PresentationOpenResult();
                Sign read = BrightAuthorUtils.ReadBSPFile(path, ref result);

                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.NoError, result.PresentationOpenStatus);
                // The sign's only zone is the image zone, so index 0 is the playlist that MakeSign
                // built.
                ZonePlaylist readPlaylist = read.ZoneList[0].Playlist;
                Assert.True(playlist.IsEqual(readPlaylist));
                Assert.Equal("Home", readPlaylist.InitialMediaState.Name);

                MediaState home = readPlaylist.AllTopLevelMediaStates[0];
                // Index 1 is the BP transition, as added second in MakeSign.
                Transition toInfo = home.TransitionsOut[1];
                Assert.Equal(BPIndex.B, ((BPUserEvent)toInfo.BSEvent).BPIndex);
                Assert.Equal("250", ((InputControlPressContinuousConfiguration)((BPUserEvent)toInfo.BSEvent).BPConfiguration).RepeatInterval);
                // Assert.Same shows that the conditional target is linked to the read Video object
                // rather than to a separate copy.
                Assert.Same(readPlaylist.AllTopLevelMediaStates[1], toInfo.ConditionalTargets[0].TargetMediaState);
                Assert.Same(home, toInfo.SourceMediaState);
                // The same transition object is also in Info's TransitionsIn, so both ends were
                // relinked.
                Assert.Contains(toInfo, readPlaylist.AllTopLevelMediaStates[2].TransitionsIn);

                // A transition on a user-defined event uses the sign's own definition.
                Transition onEither = readPlaylist.AllTopLevelMediaStates[2].TransitionsOut[1];
                // Info's second transition, Either key, uses the exact object in
                // read.UserDefinedEvents.
                Assert.Same(read.UserDefinedEvents[0], onEither.BSEvent);
                Assert.Equal(2, read.UserDefinedEvents[0].UserEvents.Count);
                Assert.True(sign.UserDefinedEvents[0].IsEqual(read.UserDefinedEvents[0]));

                // So do the beacons and presentations that commands name.
                Assert.True(sign.BeaconSet.IsEqual(read.BeaconSet));
                Assert.Equal(@"C:\Presentations\Night.bpf", read.PresentationIdentifierSet.PresentationIdentifiers["Night"].Path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportedStatesImportWithTheirTransitions()
        {
            ZonePlaylist playlist;
            Sign sign = MakeSign(out playlist);
            {
                // The layout InteractivePlaylist writes for Export States and reads for Import States.
                StringWriter sw = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(sw) { Formatting = Formatting.Indented };
                writer.WriteStartElement("states");
                List<Transition> transitions = new List<Transition>();
                foreach (MediaState mediaState in playlist.AllTopLevelMediaStates)
                {
                    writer.WriteStartElement("state");
                    // Each state is wrapped in its own state element. All transitions follow after
                    // the last state, so both ends already exist when they are matched on import.
                    mediaState.WriteToXml(writer, false, sign);
                    writer.WriteEndElement();
                    transitions.AddRange(mediaState.TransitionsOut);
                }
                foreach (Transition transition in transitions)
                {
                    transition.WriteToXml(writer, false);
                }
                writer.WriteEndElement();
                writer.Close();

                ZonePlaylist target = new ZonePlaylist("Other") { IsInteractive = true };
                XmlTextReader reader = new XmlTextReader(new StringReader(sw.ToString()));
                reader.MoveToContent();
                List<MediaState> importedStates;
                List<Transition> importedTransitions;
                // The last argument is the target's existing states. Here it is empty, so the
                // imported states face no clash with existing ones.
                Assert.True(target.ImportStatesFromFile(reader, out importedStates, out importedTransitions, target.AllMediaStates));
                Assert.True(RuleManager.PerformAdditionalChecks(importedStates, importedTransitions));

                // States must be in the playlist before MatchTransitions links the transitions to
                // them.
                foreach (MediaState mediaState in importedStates)
                {
                    target.AllTopLevelMediaStates.Add(mediaState);
                }
                target.MatchTransitions(importedTransitions);

                Assert.Equal(3, importedStates.Count);
                for (int i = 0; i < importedStates.Count; i++)
                {
                    Assert.True(playlist.AllTopLevelMediaStates[i].IsEqual(importedStates[i]));
                }
                // Home gets three transitions in: GPIO from Video, plus the time-clock and Either
                // key transitions from Info.
                Assert.Equal(3, importedStates[0].TransitionsIn.Count);

                // Pasting transitions whose source state is not among the pasted ones is refused.
                Assert.False(RuleManager.PerformAdditionalChecks(new List<MediaState> { importedStates[2] }, importedTransitions));
            }
        }

        [Fact]
        public void DuplicateEventsOutOfAStateAreFoundByKindAndValues()
        {
            ZonePlaylist playlist;
            MakeSign(out playlist);
            MediaState home = playlist.AllTopLevelMediaStates[0];
            MediaState video = playlist.AllTopLevelMediaStates[1];
            MediaState info = playlist.AllTopLevelMediaStates[2];

            Assert.True(home.TransitionsOut[0].IsDuplicateEvent("timeout", "5", null));
            Assert.False(home.TransitionsOut[0].IsDuplicateEvent("timeout", "6", null));
            // The BP index is passed as its integer value in text, so B matches while A does not.
            Assert.True(home.TransitionsOut[1].IsDuplicateEvent("bpUserEvent", "3", ((int)BPIndex.B).ToString()));
            Assert.False(home.TransitionsOut[1].IsDuplicateEvent("bpUserEvent", "3", ((int)BPIndex.A).ToString()));
            Assert.True(video.TransitionsOut[0].IsDuplicateEvent("gpioUserEvent", "2", "up"));
            // For GPIO, the direction must match as well as the button number.
            Assert.False(video.TransitionsOut[0].IsDuplicateEvent("gpioUserEvent", "2", "down"));
            // Each event of a user-defined event counts.
            Assert.True(info.TransitionsOut[1].IsDuplicateEvent("remote", "PLAY", string.Empty));
            Assert.False(info.TransitionsOut[1].IsDuplicateEvent("keyboard", "b", string.Empty));
            // An aux event is told by its connector.
            Transition aux = new Transition(home, new AuxConnectUserEvent { AudioConnector = AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio1 }, video, null, "displayLabel", "right");
            Assert.True(aux.IsDuplicateEvent("auxConnectUserEvent", "Aux300Audio1", null));
            Assert.False(aux.IsDuplicateEvent("auxConnectUserEvent", "Aux300Audio2", null));
        }

        [Fact]
        public void CopiedTransitionKeepsItsConditionalTargetsApart()
        {
            ZonePlaylist playlist;
            MakeSign(out playlist);
            Transition toInfo = playlist.AllTopLevelMediaStates[0].TransitionsOut[1];

            // The copy starts equal. The edits below show that its conditional targets, their
            // commands and its event are separate objects from the original's.
            Transition copy = toInfo.CloneSetSourceAndTarget();
            Assert.True(copy.IsEqual(toInfo));

            copy.ConditionalTargets[0].Operator = "greaterThan";
            copy.ConditionalTargets[0].FenmeTecCmds.Add(Command("SetVariable", "variableName", "visits"));
            ((BPUserEvent)copy.BSEvent).ButtonNumber = "4";
            Assert.Equal("equals", toInfo.ConditionalTargets[0].Operator);
            Assert.Empty(toInfo.ConditionalTargets[0].FenmeTecCmds);
            Assert.Equal("3", ((BPUserEvent)toInfo.BSEvent).ButtonNumber);
            Assert.False(copy.IsEqual(toInfo));
        }

        [Fact]
        public void UserDefinedEventsOfTheSameNameConflictOnlyWhenTheyDiffer()
        {
            ZonePlaylist playlist;
            Sign sign = MakeSign(out playlist);
            UserDefinedEvent existing = sign.UserDefinedEvents[0];

            // Three cases: an equal clone under the same name, a clone under the same name with a
            // changed key, and a new name.
            UserDefinedEvent same = (UserDefinedEvent)existing.Clone();
            UserDefinedEvent different = (UserDefinedEvent)existing.Clone();
            ((SimpleUserEvent)different.UserEvents[0]).Parameter = "z";
            UserDefinedEvent added = new UserDefinedEvent() { Name = "Touch anywhere" };
            added.UserEvents.Add(new RectangularTouchUserEvent() { Width = 1920, Height = 1080 });

            // The equal clone is dropped and the existing event kept. The differing one is
            // returned as a conflict and not added. The new one is added, so the count is 2.
            List<UserDefinedEvent> conflicts = sign.MergeUserDefinedEvents(new List<UserDefinedEvent> { same, different, added });

            Assert.Equal(new[] { different }, conflicts);
            Assert.Equal(2, sign.UserDefinedEvents.Count);
            Assert.Same(existing, sign.UserDefinedEvents[0]);
            Assert.Same(added, sign.GetUserDefinedEvent("Touch anywhere"));
        }

        [Fact]
        public void UserDefinedEventsEditedForTheSignReachTheTransitionsUsingThem()
        {
            ZonePlaylist playlist;
            Sign sign = MakeSign(out playlist);
            // The keys are the names of user-defined events that transitions use.
            Assert.Equal(new[] { "Either key" }, sign.GetUsedUserDefinedEvents().Keys);

            // As ManageUserDefinedEventsDlg hands the list back: a new event takes the old name
            // (listed first), the used one is renamed and loses its remote key.
            UserDefinedEvent newUnderOldName = new UserDefinedEvent() { Name = "Either key" };
            UserDefinedEvent renamed = (UserDefinedEvent)sign.UserDefinedEvents[0].Clone();
            renamed.Name = "Any key";
            renamed.OriginalName = "Either key";
            renamed.UserEvents.RemoveAt(1);
            // Transitions follow the renamed event through its OriginalName rather than the new
            // event now holding the old name. OriginalName is cleared afterwards.
            sign.UpdateUserDefinedEvents(new ObservableCollection<UserDefinedEvent> { newUnderOldName, renamed });

            Transition transition = playlist.AllTopLevelMediaStates[2].TransitionsOut[1];
            Assert.Same(renamed, transition.BSEvent);
            Assert.Null(renamed.OriginalName);
            Assert.Equal(new[] { "Any key" }, sign.GetUsedUserDefinedEvents().Keys);
        }

        [Fact]
        public void UDPEventsOfOneLabelShareOneMessageAndExportFlag()
        {
            ZonePlaylist playlist;
            Sign sign = MakeSign(out playlist);
            // Video's second transition carries the back UDP event, whose Export is true.
            UDPEvent back = (UDPEvent)playlist.AllTopLevelMediaStates[1].TransitionsOut[1].BSEvent;
            UDPEvent alsoBack = new UDPEvent() { Parameter = "back", Label = "back", Export = false };
            // A second back event with Export false, on Info's fourth transition.
            Join(playlist.AllTopLevelMediaStates[2], alsoBack, playlist.AllTopLevelMediaStates[0]);
            UDPEvent forward = new UDPEvent() { Parameter = "next", Label = "forward", Export = true };
            // forward lives inside the user-defined event rather than on a transition, yet it is
            // still collected below.
            sign.UserDefinedEvents[0].UserEvents.Add(forward);
            // GetUDPEventData and UpdateCorrespondingEventsExportValue are given no sign, so
            // CurrentSign is set for them.
            Sign.CurrentSign = sign;
            try
            {
                Dictionary<string, string> labels = BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(sign, null, null);
                // The two back events share one label and so form one entry: back and forward.
                Assert.Equal(2, labels.Count);
                Assert.Equal("next", labels["forward"]);
                // The event being edited, or a playlist, is left out.
                Assert.False(BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(sign, forward, null).ContainsKey("forward"));
                // Passing the playlist leaves out its transitions' events, so only forward from
                // the user-defined event remains.
                Assert.Equal("forward", Assert.Single(BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(sign, playlist, null)).Key);

                ObservableCollection<UDPEventData> data = BrightAuthorUtils.GetUDPEventData(null);
                Assert.Equal(2, data.Count);
                UDPEventData backData = data[0].Label == "back" ? data[0] : data[1];
                // One UDPEventData is made per label, and back's entry holds both back events in
                // the order they were found.
                Assert.Equal(new[] { back, alsoBack }, backData.UDPEvents);

                // Changing one event's export flag changes it on every event of that label only.
                BrightAuthorUtils.UpdateCorrespondingEventsExportValue(new UDPEvent() { Parameter = "back", Label = "back", Export = true });
                Assert.True(back.Export);
                Assert.True(alsoBack.Export);
                BrightAuthorUtils.UpdateCorrespondingEventsExportValue(new UDPEvent() { Parameter = "back", Label = "back", Export = false });
                Assert.False(back.Export);
                Assert.False(alsoBack.Export);
                // forward has another label, so it keeps its own flag.
                Assert.True(forward.Export);
            }
            finally
            {
                Sign.CurrentSign = null;
            }
        }

        [Fact]
        public void BeaconsForTheBeaconCommandsAreChecked()
        {
            BeaconSet beaconSet = new BeaconSet();
            Beacon lobby = new Beacon() { Name = "Lobby", BeaconId = "b9407f30-f5f8-466e-aff9-25556b57fe6d", Data1 = "1", Data2 = "65535" };
            // BeaconIsValid returns an empty string when the beacon is acceptable. Here isNew is
            // true and the set is still empty.
            Assert.Equal(string.Empty, beaconSet.BeaconIsValid(lobby, true));
            beaconSet.SetBeacon(lobby);

            // A new beacon may not take an existing name, whatever its case.
            Beacon sameName = lobby.Clone();
            sameName.Name = "LOBBY";
            // Names are compared case-insensitively, so LOBBY clashes with Lobby.
            Assert.NotEqual(string.Empty, beaconSet.BeaconIsValid(sameName, true));

            // An id that does not parse as a GUID is refused.
            Assert.NotEqual(string.Empty, beaconSet.BeaconIsValid(new Beacon() { Name = "Door", BeaconId = "not a guid", Data1 = "1", Data2 = "2" }, true));
            // A beacon reusing Lobby's id with Data2 one above the accepted 65535 is refused too.
            Assert.NotEqual(string.Empty, beaconSet.BeaconIsValid(new Beacon() { Name = "Door", BeaconId = lobby.BeaconId, Data1 = "1", Data2 = "65536" }, true));
        }
    

        [Fact]
        public void PlainPlaylistSwitchedToInteractiveJoinsItsItemsInALoop()
        {
            ZonePlaylist playlist = new ZonePlaylist("Lobby");
            playlist.Items.Add(new PreviewTests.TimedItem("a.jpg", "5"));
            playlist.Items.Add(new PreviewTests.TimedItem("live", "0"));
            playlist.Items.Add(new PreviewTests.TimedItem("c.jpg", "8"));

            // The items become states in order, and the item list is emptied.
            playlist.ConvertToInteractive();

            List<MediaState> states = new List<MediaState>(playlist.AllTopLevelMediaStates);
            Assert.Equal(3, states.Count);
            Assert.Empty(playlist.Items);
            Assert.Same(states[0], playlist.InitialMediaState);
            Assert.Same(states[1], states[0].TransitionsOut[0].TargetMediaState);
            // Each state's transition is a simple event whose parameter is the item's second
            // argument. a.jpg with "5" leads to the next state.
            Assert.Equal("5", ((SimpleUserEvent)states[0].TransitionsOut[0].BSEvent).Parameter);
            // The item given "0" gets no transition out.
            Assert.Empty(states[1].TransitionsOut);
            // The last state links back to the first, closing the loop: c.jpg leads to a.jpg.
            Assert.Same(states[0], states[2].TransitionsOut[0].TargetMediaState);
        }
    }
}
