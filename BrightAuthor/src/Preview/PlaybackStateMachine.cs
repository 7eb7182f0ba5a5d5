using System;
using System.Collections.Generic;
using System.Linq;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// Which state of a zone's playlist the preview is in and where each event takes it. A
    /// non-interactive playlist plays as the states ConvertToInteractive makes of a copy: its items
    /// in order, each leaving on its default event (its duration; none stays), the last back to the first.
    /// The user variables are the sign's, shared by its zones.
    /// </summary>
    public class PlaybackStateMachine
    {
        private ZonePlaylist _playlist;
        private PlaybackUserVariables _userVariables;
        // The super states the current state is inside, outermost first.
        private List<MediaState> _superStates = new List<MediaState>();

        public PlaybackStateMachine(ZonePlaylist playlist, PlaybackUserVariables userVariables)
        {
            _playlist = playlist;
            if (playlist != null && !playlist.IsInteractive)
            {
                _playlist = playlist.Copy();
                _playlist.ConvertToInteractive();
            }
            _userVariables = userVariables;
        }

        public MediaState CurrentState { get; private set; }

        public MediaState PreviousState { get; private set; }

        /// <summary>
        /// Enters the playlist's initial state, or its first state when none is marked; null when
        /// it has none.
        /// </summary>
        public MediaState Start()
        {
            PreviousState = null;
            CurrentState = null;
            _superStates.Clear();
            if (_playlist != null)
            {
                CurrentState = _playlist.InitialMediaState;
                if (CurrentState == null && _playlist.AllTopLevelMediaStates.Count > 0)
                    CurrentState = _playlist.AllTopLevelMediaStates[0];
            }
            if (CurrentState != null)
                Enter(CurrentState);
            return CurrentState;
        }

        /// <summary>
        /// Runs the state's entry commands; a super state goes on into its initial state, or its
        /// first when none is marked.
        /// </summary>
        private void Enter(MediaState state)
        {
            CurrentState = state;
            RunCommands(state.FenmeTecEntryCmds);
            MediaState innerState = state.MediaPlaylistItem == null ? null : state.MediaPlaylistItem.InitialInnerMediaState;
            if (innerState != null)
            {
                _superStates.Add(state);
                Enter(innerState);
            }
        }

        /// <summary>
        /// The current state's transitions, then those of the super states it is inside, innermost
        /// first.
        /// </summary>
        private IEnumerable<Transition> TransitionsOut()
        {
            List<MediaState> states = new List<MediaState>(_superStates);
            states.Add(CurrentState);
            for (int i = states.Count - 1; i >= 0; i--)
                foreach (Transition transition in states[i].TransitionsOut)
                    yield return transition;
        }

        /// <summary>
        /// Seconds of the current state's timeout, or 0 when it has none.
        /// </summary>
        public double TimeoutSeconds
        {
            get
            {
                Transition timeout = FindTransition("timeout", null);
                double seconds;
                return timeout != null && Double.TryParse(EventsOf(timeout).OfType<SimpleUserEvent>().First(e => e.UserEventName == "timeout").Parameter, out seconds) ? seconds : 0;
            }
        }

        public bool HasTransition(string eventType)
        {
            return FindTransition(eventType, null) != null;
        }

        /// <summary>
        /// Follows the current state's first transition on a simple event of that name, alone or in a user-defined event, whose value
        /// is empty or equals eventData (ignoring case). Returns true when a state is entered.
        /// </summary>
        public bool HandleEvent(string eventType, string eventData)
        {
            Transition transition = FindTransition(eventType, eventData);
            return transition != null && Follow(transition, eventData);
        }

        /// <summary>
        /// Follows the first touch transition whose region holds the point (sign pixels).
        /// </summary>
        public bool HandleTouch(double x, double y)
        {
            if (CurrentState == null)
                return false;
            foreach (Transition transition in TransitionsOut())
            {
                foreach (RectangularTouchUserEvent touch in EventsOf(transition).OfType<RectangularTouchUserEvent>())
                    if (x >= touch.X && x < touch.X + touch.Width && y >= touch.Y && y < touch.Y + touch.Height)
                        return Follow(transition, null);
            }
            return false;
        }

        private Transition FindTransition(string eventType, string eventData)
        {
            if (CurrentState == null)
                return null;
            foreach (Transition transition in TransitionsOut())
            {
                foreach (SimpleUserEvent userEvent in EventsOf(transition).OfType<SimpleUserEvent>())
                {
                    if (userEvent.UserEventName != eventType)
                        continue;
                    if (eventData == null || String.IsNullOrEmpty(userEvent.Parameter) ||
                        String.Compare(userEvent.Parameter, eventData, true) == 0)
                        return transition;
                }
            }
            return null;
        }

        /// <summary>
        /// The transition's event, or each event of its user-defined event.
        /// </summary>
        private static IEnumerable<BSEvent> EventsOf(Transition transition)
        {
            UserDefinedEvent userDefinedEvent = transition.BSEvent as UserDefinedEvent;
            return userDefinedEvent != null ? userDefinedEvent.UserEvents.Cast<BSEvent>() : new[] { transition.BSEvent };
        }

        /// <summary>
        /// Takes the first conditional target whose test on its user variable holds, else the
        /// transition's own target, running the commands of the one taken, then the state's exit
        /// and the target's entry commands. A transition with no target stays in the state; one of
        /// a super state leaves the states inside it too.
        /// </summary>
        private bool Follow(Transition transition, string eventData)
        {
            if (transition.AssignInputToVariable && eventData != null)
                _userVariables[transition.VariableToAssign] = eventData;

            MediaState target = transition.TargetMediaState;
            bool toPrevious = transition.TargetMediaStateIsPreviousState;
            List<FenmeTecCmd> commands = transition.FenmeTecCmds;
            foreach (ConditionalTarget conditionalTarget in transition.ConditionalTargets)
            {
                if (ConditionHolds(conditionalTarget))
                {
                    target = conditionalTarget.TargetMediaState;
                    toPrevious = conditionalTarget.TargetMediaStateIsPreviousState;
                    commands = conditionalTarget.FenmeTecCmds;
                    break;
                }
            }
            RunCommands(commands);

            if (toPrevious)
                target = PreviousState;
            if (target == null)
                return false;
            RunCommands(CurrentState.FenmeTecExitCmds);
            PreviousState = CurrentState;
            int level = _superStates.FindIndex(superState => superState.TransitionsOut.Contains(transition));
            if (level >= 0)
            {
                for (int i = _superStates.Count - 1; i >= level; i--)
                    RunCommands(_superStates[i].FenmeTecExitCmds);
                PreviousState = _superStates[level];
                _superStates.RemoveRange(level, _superStates.Count - level);
            }
            Enter(target);
            return true;
        }

        /// <summary>
        /// EQ compares text ignoring case; LT, GT and B (between, both ends in) compare integers.
        /// </summary>
        private bool ConditionHolds(ConditionalTarget conditionalTarget)
        {
            string value = _userVariables[conditionalTarget.VariableName];
            string operand = conditionalTarget.VariableValue == null ? String.Empty : CurrentValue(conditionalTarget.VariableValue);
            if (conditionalTarget.Operator == "EQ")
                return String.Compare(value, operand, true) == 0;

            int number, first, second;
            if (!Int32.TryParse(value, out number) || !Int32.TryParse(operand, out first))
                return false;
            switch (conditionalTarget.Operator)
            {
                case "LT": return number < first;
                case "GT": return number > first;
                case "B":
                    return conditionalTarget.VariableValue2 != null && Int32.TryParse(CurrentValue(conditionalTarget.VariableValue2), out second) &&
                        number >= first && number <= second;
            }
            return false;
        }

        /// <summary>
        /// The variable commands change the sign's user variables; the preview runs no others.
        /// </summary>
        private void RunCommands(List<FenmeTecCmd> commands)
        {
            foreach (FenmeTecCmd fenmeTecCmd in commands)
            {
                foreach (BSCommand command in fenmeTecCmd.Commands)
                {
                    // the panels name the variable as $$name$$
                    BSParameter variable;
                    string name = command.Parameters.TryGetValue("variableName", out variable) ? variable.ParameterValue.GetValue().Replace("$$", "") : String.Empty;
                    int number;
                    switch (command.Name)
                    {
                        case "setVariable":
                            _userVariables[name] = ParameterValue(command, "variableValue");
                            break;
                        case "incrementVariable":
                        case "decrementVariable":
                            Int32.TryParse(_userVariables[name], out number);
                            _userVariables[name] = (number + (command.Name == "incrementVariable" ? 1 : -1)).ToString();
                            break;
                        case "resetVariable":
                            _userVariables.Reset(name);
                            break;
                        case "resetVariables":
                            _userVariables.ResetAll();
                            break;
                    }
                }
            }
        }

        private string ParameterValue(BSCommand command, string parameterName)
        {
            BSParameter parameter;
            return command.Parameters.TryGetValue(parameterName, out parameter) ? CurrentValue(parameter.ParameterValue) : String.Empty;
        }

        /// <summary>
        /// The value with each user variable at its value in the preview.
        /// </summary>
        private string CurrentValue(BSParameterValue parameterValue)
        {
            string value = String.Empty;
            foreach (BSParameterValueItem item in parameterValue.BSParameterValueItems)
            {
                BSParameterValueItemUserVariable variableItem = item as BSParameterValueItemUserVariable;
                value += variableItem != null ? _userVariables[variableItem.UserVariable.Name] : item.ToString();
            }
            return value;
        }
    }

    /// <summary>
    /// The sign's user variables while the preview plays: each starts at its default value.
    /// </summary>
    public class PlaybackUserVariables
    {
        private UserVariableSet _userVariableSet;
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        public PlaybackUserVariables(UserVariableSet userVariableSet)
        {
            _userVariableSet = userVariableSet;
        }

        public string this[string name]
        {
            get
            {
                string value;
                UserVariable userVariable;
                if (_values.TryGetValue(name, out value))
                    return value;
                if (_userVariableSet != null && _userVariableSet.UserVariables.TryGetValue(name, out userVariable))
                    return userVariable.DefaultValue;
                return String.Empty;
            }
            set { _values[name] = value; }
        }

        public void Reset(string name)
        {
            _values.Remove(name);
        }

        public void ResetAll()
        {
            _values.Clear();
        }
    }
}
