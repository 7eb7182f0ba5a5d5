/*
 * Builds small zone playlists and media states in code and drives PlaybackStateMachine through
 * them, checking which state each key, touch, timeout or media end leads to and what user
 * variables hold afterwards. TimedItem gives a plain playlist item its default way out, and
 * SuperItem names the inner state a super state begins in. Join, Simple, Command and Condition
 * wire transitions, events, variable commands and conditional targets onto the states. Each test
 * calls Start once and then feeds HandleEvent or HandleTouch, which return true when a state is
 * entered, even the same state again.
 */
using System.Windows;
using BrightAuthor;
using BrightAuthor.Preview;
using Xunit;

namespace BrightAuthor.Tests
{
    /// <summary>
    /// The preview's playback order and the states it reaches on events, computed without a window.
    /// </summary>
    public class PreviewTests
    {
        /// <summary>
        /// An item that leaves on a timeout of the given seconds, or on its media end when none;
        /// "0" stays on screen.
        /// </summary>
        internal class TimedItem : MediaPlaylistItem
        {
            private string _seconds;

            public TimedItem(string name, string seconds)
            {
                FileName = name;
                _seconds = seconds;
            }

            public override SimpleUserEvent CreateDefaultTransitionEvent()
            {
                // With "0" no event is returned, so the item has no way out. A null value selects
                // mediaEnd with an empty parameter, and any other text selects timeout with that
                // text as its seconds: "8" gives TimeoutSeconds 8 in the first test.
                if (_seconds == "0")
                    return null;
                SimpleUserEvent userEvent = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent(_seconds == null ? "mediaEnd" : "timeout").Clone();
                userEvent.Parameter = _seconds ?? string.Empty;
                return userEvent;
            }
        }

        /// <summary>
        /// A super state's item as the preview sees it: the inner state it goes on into.
        /// </summary>
        private class SuperItem : MediaPlaylistItem
        {
            /// <summary>
            /// Set by the test; Start returning choices shows that the machine goes on into this
            /// state when the super state is entered.
            /// </summary>
            public MediaState Initial;

            public override MediaState InitialInnerMediaState
            {
                get { return Initial; }
            }
        }

        private static Transition Join(MediaState source, BSEvent bsEvent, MediaState target)
        {
            // A null target is allowed: the tests use it for transitions that only run commands or
            // store input, and for going back to the previous state.
            Transition transition = new Transition(source, bsEvent, target, null, "displayLabel", "right");
            // The machine only considers a transition from a state once it is added to that
            // state's outgoing transitions.
            source.AddTransitionOut(transition);
            return transition;
        }

        private static SimpleUserEvent Simple(string name, string parameter)
        {
            // The parameter is set on the cloned event: for keyboard it is the key, and an empty
            // key matches any key in the tests.
            SimpleUserEvent simpleUserEvent = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent(name).Clone();
            simpleUserEvent.Parameter = parameter;
            return simpleUserEvent;
        }

        private static FenmeTecCmd Command(string name, string variableName, string value)
        {
            BSCommand command = new BSCommand() { Name = name };
            // The variable panels name it as a user variable ($$name$$).
            BSParameter parameter = new BSParameter();
            parameter.ParameterValue.BSParameterValueItems.Add(new BSParameterValueItemUserVariable { UserVariable = new UserVariable { Name = variableName } });
            command.Parameters.Add("variableName", parameter);
            // Increment and reset commands get no variableValue; setVariable gets its value as
            // plain text.
            if (value != null)
            {
                BSParameter valueParameter = new BSParameter();
                valueParameter.ParameterValue.SetValue(value);
                command.Parameters.Add("variableValue", valueParameter);
            }
            FenmeTecCmd fenmeTecCmd = new FenmeTecCmd() { Name = name, Label = name };
            fenmeTecCmd.Commands.Add(command);
            return fenmeTecCmd;
        }

        private static ConditionalTarget Condition(string variableName, string op, string value, string value2, MediaState target)
        {
            BSParameterValue first = new BSParameterValue();
            first.SetValue(value);
            BSParameterValue second = new BSParameterValue();
            // One-value operators still get an empty second value rather than null.
            second.SetValue(value2 ?? string.Empty);
            return new ConditionalTarget() { VariableName = variableName, Operator = op, VariableValue = first, VariableValue2 = second, TargetMediaState = target };
        }

        [Fact]
        public void NonInteractivePlaylistPlaysItsItemsInOrderForTheirDurations()
        {
            ZonePlaylist playlist = new ZonePlaylist("Loop");
            playlist.Items.Add(new TimedItem("logo.png", "8"));
            playlist.Items.Add(new TimedItem("intro.mp4", null));
            playlist.Items.Add(new TimedItem("menu.png", "3"));
            PlaybackStateMachine machine = new PlaybackStateMachine(playlist, new PlaybackUserVariables(null));

            // logo.png has a timeout of 8, so TimeoutSeconds reads 8 and a media end is ignored;
            // only the timeout moves on.
            Assert.Equal("logo.png", machine.Start().MediaPlaylistItem.FileName);
            Assert.Equal(8, machine.TimeoutSeconds);
            Assert.False(machine.HandleEvent("mediaEnd", null));
            Assert.True(machine.HandleEvent("timeout", null));
            Assert.Equal("intro.mp4", machine.CurrentState.MediaPlaylistItem.FileName);
            // intro.mp4 has no timeout, so TimeoutSeconds is 0 and only mediaEnd leaves it,
            // reaching menu.png with 3 seconds, whose timeout wraps back to the first item.
            Assert.Equal(0, machine.TimeoutSeconds);
            Assert.False(machine.HandleEvent("timeout", null));
            Assert.True(machine.HandleEvent("mediaEnd", null));
            Assert.Equal(3, machine.TimeoutSeconds);
            Assert.True(machine.HandleEvent("timeout", null));
            Assert.Equal("logo.png", machine.CurrentState.MediaPlaylistItem.FileName);

            // The preview plays a copy: the presentation's playlist stays a plain list.
            Assert.False(playlist.IsInteractive);
            Assert.Equal(3, playlist.Items.Count);
            Assert.Empty(playlist.AllTopLevelMediaStates);

            // A lone item plays again when it ends.
            ZonePlaylist single = new ZonePlaylist("Single");
            single.Items.Add(new TimedItem("intro.mp4", null));
            machine = new PlaybackStateMachine(single, new PlaybackUserVariables(null));
            MediaState only = machine.Start();
            Assert.True(machine.HandleEvent("mediaEnd", null));
            // The same state object is entered again.
            Assert.Same(only, machine.CurrentState);
        }

        [Fact]
        public void InteractivePlaylistFollowsKeysTouchesAndThePreviousState()
        {
            ZonePlaylist playlist = new ZonePlaylist("Kiosk") { IsInteractive = true };
            MediaState home = new MediaState("Home", null, new Point(0, 0), 0);
            MediaState info = new MediaState("Info", null, new Point(200, 0), 1);
            MediaState video = new MediaState("Video", null, new Point(400, 0), 2);
            playlist.AllTopLevelMediaStates.Add(home);
            playlist.AllTopLevelMediaStates.Add(info);
            playlist.AllTopLevelMediaStates.Add(video);
            playlist.InitialMediaState = info;
            // The event fires on either of its parts: the remote's PLAY or the keyboard key a.
            UserDefinedEvent either = new UserDefinedEvent() { Name = "Either" };
            either.UserEvents.Add(Simple("remote", "PLAY"));
            either.UserEvents.Add(Simple("keyboard", "a"));
            Join(info, either, home);
            Join(home, new RectangularTouchUserEvent() { X = 100, Y = 100, Width = 50, Height = 50 }, video);
            // An empty key matches any key, and with the previous-state flag the machine returns
            // to the state that video was entered from, which is home.
            Join(video, Simple("keyboard", ""), null).TargetMediaStateIsPreviousState = true;
            Join(home, Simple("zoneMessage", "stay"), null);
            PlaybackStateMachine machine = new PlaybackStateMachine(playlist, new PlaybackUserVariables(null));

            Assert.Same(info, machine.Start());
            Assert.False(machine.HandleEvent("keyboard", "b"));
            // "b" matches nothing, while "A" matches the keyboard a, so key matching ignores case
            // here.
            Assert.True(machine.HandleEvent("keyboard", "A"));
            Assert.Same(home, machine.CurrentState);
            // A transition with no target and no previous-state flag reports false and leaves home
            // current.
            Assert.False(machine.HandleEvent("zoneMessage", "stay"));
            // The area spans 100 to 150 on both axes with the far edge excluded: (150, 120) misses
            // and (149, 149) hits.
            Assert.False(machine.HandleTouch(150, 120));
            Assert.True(machine.HandleTouch(149, 149));
            Assert.Same(video, machine.CurrentState);
            Assert.True(machine.HandleEvent("keyboard", "x"));
            Assert.Same(home, machine.CurrentState);
        }

        [Fact]
        public void ConditionalTargetsFollowTheUserVariablesThatCommandsChange()
        {
            UserVariableSet userVariableSet = new UserVariableSet();
            // count starts at its default 0; seen, reached and last are not declared, yet the
            // asserts read them once commands have set them.
            userVariableSet.UserVariables.Add("count", new UserVariable() { Name = "count", DefaultValue = "0" });
            PlaybackUserVariables userVariables = new PlaybackUserVariables(userVariableSet);

            ZonePlaylist playlist = new ZonePlaylist("Quiz") { IsInteractive = true };
            MediaState question = new MediaState("Question", null, new Point(0, 0), 0);
            MediaState low = new MediaState("Low", null, new Point(200, 0), 1);
            MediaState high = new MediaState("High", null, new Point(400, 0), 2);
            playlist.AllTopLevelMediaStates.Add(question);
            playlist.InitialMediaState = question;

            // "+" has no target and only runs incrementVariable, so count rises while question
            // stays current.
            Join(question, Simple("keyboard", "+"), null).FenmeTecCmds.Add(Command("incrementVariable", "count", null));
            Transition answer = Join(question, Simple("keyboard", "="), question);
            // B with 1 and 2 holds at count 1 and at count 2, as the steps below show; GT with 2
            // holds from 3.
            answer.ConditionalTargets.Add(Condition("count", "B", "1", "2", low));
            answer.ConditionalTargets.Add(Condition("count", "GT", "2", null, high));
            // The asserts show that this timeout transition is taken even though its event carries
            // "5" and the call passes null.
            Join(low, Simple("timeout", "5"), question).FenmeTecCmds.Add(Command("resetVariable", "count", null));
            Join(high, Simple("keyboard", "s"), question).FenmeTecCmds.Add(Command("setVariable", "count", "2"));
            high.FenmeTecEntryCmds.Add(Command("setVariable", "seen", "high"));
            // a value naming another variable takes that variable's value as the preview has it
            FenmeTecCmd copy = Command("setVariable", "reached", null);
            BSParameter copied = new BSParameter();
            copied.ParameterValue.BSParameterValueItems.Add(new BSParameterValueItemUserVariable { UserVariable = userVariableSet.UserVariables["count"] });
            copy.Commands[0].Parameters.Add("variableValue", copied);
            high.FenmeTecEntryCmds.Add(copy);
            Transition typed = Join(question, Simple("keyboard", ""), null);
            typed.AssignInputToVariable = true;
            typed.VariableToAssign = "last";

            PlaybackStateMachine machine = new PlaybackStateMachine(playlist, userVariables);
            machine.Start();

            // No condition holds at 0: the transition's own target, the same state, is entered again.
            Assert.True(machine.HandleEvent("keyboard", "="));
            Assert.Same(question, machine.CurrentState);

            // At count 1, B holds and "=" goes to low; low's timeout resets count to "0" on the
            // way back.
            machine.HandleEvent("keyboard", "+");
            Assert.True(machine.HandleEvent("keyboard", "="));
            Assert.Same(low, machine.CurrentState);
            Assert.True(machine.HandleEvent("timeout", null));
            Assert.Equal("0", userVariables["count"]);

            // At count 3, GT 2 holds; entering high runs its entry commands in order, so reached
            // copies count's value "3".
            for (int i = 0; i < 3; i++)
                machine.HandleEvent("keyboard", "+");
            machine.HandleEvent("keyboard", "=");
            Assert.Same(high, machine.CurrentState);
            Assert.Equal("high", userVariables["seen"]);
            Assert.Equal("3", userVariables["reached"]);
            // "s" sets count to "2" and returns to question, where "=" finds B holding again and
            // goes to low.
            machine.HandleEvent("keyboard", "s");
            machine.HandleEvent("keyboard", "=");
            Assert.Same(low, machine.CurrentState);

            machine.HandleEvent("timeout", null);
            // The empty-key transition has no target, so the call reports false, but
            // AssignInputToVariable stores the key "q" in last.
            Assert.False(machine.HandleEvent("keyboard", "q"));
            Assert.Equal("q", userVariables["last"]);
        }

        [Fact]
        public void SuperStateIsEnteredAtItsInitialStateAndLeftOnItsOwnTransitions()
        {
            PlaybackUserVariables userVariables = new PlaybackUserVariables(null);
            ZonePlaylist playlist = new ZonePlaylist("Menu") { IsInteractive = true };
            MediaState welcome = new MediaState("Welcome", null, new Point(0, 0), 1);
            MediaState choices = new MediaState("Choices", null, new Point(200, 0), 2);
            // menu's item names choices as its inner start; choices and welcome are not top-level
            // states.
            MediaState menu = new MediaState("Menu", new SuperItem() { Initial = choices }, new Point(0, 0), 0);
            MediaState attract = new MediaState("Attract", null, new Point(200, 0), 3);
            playlist.AllTopLevelMediaStates.Add(menu);
            playlist.AllTopLevelMediaStates.Add(attract);
            Join(choices, Simple("keyboard", "w"), welcome);
            Join(menu, Simple("mediaListEnd", ""), attract);
            menu.FenmeTecExitCmds.Add(Command("setVariable", "left", "menu"));
            Join(attract, Simple("keyboard", ""), menu);
            PlaybackStateMachine machine = new PlaybackStateMachine(playlist, userVariables);

            // Start enters menu and goes on into choices; "w" then moves inside menu to welcome.
            Assert.Same(choices, machine.Start());
            Assert.True(machine.HandleEvent("keyboard", "w"));

            // The super state's transitions hold in its inner states and leave them with it.
            Assert.True(machine.HandleEvent("mediaListEnd", null));
            Assert.Same(attract, machine.CurrentState);
            // Leaving menu ran its exit command, which set left.
            Assert.Equal("menu", userVariables["left"]);
            // attract has no mediaListEnd transition, so the event is not handled there.
            Assert.False(machine.HandleEvent("mediaListEnd", null));
            // Any key goes back to menu, which again begins at choices.
            Assert.True(machine.HandleEvent("keyboard", "a"));
            Assert.Same(choices, machine.CurrentState);
        }
    }
}
