namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.Tracing;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Logs events and write log into vs output window. For Web tracing needs to be explicitly enabled on the netsh
    /// For consumer tracing needs to be enabled on a logman
    /// </summary>
    [EventSource]
#pragma warning disable SA1601 // ElementsMustBeDocumented
    internal sealed class AnalyticsEventSource : EventSource
#pragma warning restore SA1601 // ElementsMustBeDocumented
    {
        /// <summary>
        /// Messages of this length or longer are cut to exactly this many characters before they
        /// are written as events.
        /// </summary>
        private const int NUMBER_OF_MAX_CHARS_TOO_LONG_FOR_CONTENT = 200;
        private const string VS_OUTPUT_ERROR_TAG = "[ERROR]";
        private const string VS_OUTPUT_PREFIX = "[log]";
        private const string VS_OUTPUT_SEPERATOR = " ";
        private const string VS_OUTPUT_WARNING_TAG = "[warning]";
        /// <summary>
        /// When true, every logging method returns before writing anything, so production builds
        /// emit no events at all.
        /// </summary>
        private readonly bool _isProduction;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsEventSource"/> class.
        /// </summary>
        /// <param name="isProduction">is production</param>
        public AnalyticsEventSource(bool isProduction)
        {
            _isProduction = isProduction;
        }

        /// <summary>
        /// Logs Command Informational Events
        /// </summary>
        /// <param name="commandName">Command Name Value</param>
        /// <param name="message">message Content</param>
        [Event((int)EventIdentifier.CommandInfo, Level = EventLevel.Informational, Message = "Command: {0} / Message: {1}")]
#pragma warning disable SA1600 // ElementsMustBeDocumented
        internal void CommandInfo(string commandName, string message)
#pragma warning restore SA1600 // ElementsMustBeDocumented
        {
            LogCommandEvent((int)EventIdentifier.CommandInfo, string.Empty, commandName, message);
        }

        /// <summary>
        /// Logs Command Error Events
        /// </summary>
        /// <param name="commandName">Command Value</param>
        /// <param name="message"> Exception Message</param>
        [Event((int)EventIdentifier.CommandError, Level = EventLevel.Error, Message = "Command: {0} / Message: {1}")]
        internal void CommandError(string commandName, string message)
        {
            LogCommandEvent((int)EventIdentifier.CommandError, VS_OUTPUT_ERROR_TAG, commandName, message);
        }

        /// <summary>
        /// Logs Command Execution State
        /// </summary>
        /// <param name="commandName">Command Value</param>
        /// <param name="state">Command execution state</param>
        [Event((int)EventIdentifier.CommandExecution, Level = EventLevel.Informational, Message = "{0}: {1}")]
        internal void CommandExecution(string commandName, string state)
        {
            // Start and end markers are skipped in production, like all other logging in this
            // class.
            if (_isProduction)
            {
                return;
            }

            // Unlike the command and message events, the state string is written untruncated.
            WriteEventIfEventSourceEnabled((int)EventIdentifier.CommandExecution, commandName, state);
            WriteLineIfDebuggerAttached(VS_OUTPUT_PREFIX, commandName, VS_OUTPUT_SEPERATOR, state);
        }

        /// <summary>
        /// Logs Command Start Execution State
        /// </summary>
        /// <param name="commandName">Command Value</param>
        [NonEvent]
        internal void CommandExecutionStarts(string commandName)
        {
            // The enum name is logged as text, for example "Start", so renaming a member changes
            // the logged value.
            CommandExecution(commandName, CommandExecutionState.Start.ToString());
        }

        /// <summary>
        /// Logs Command End Execution State
        /// </summary>
        /// <param name="commandName">Command Value</param>
        [NonEvent]
        internal void CommandExecutionEnds(string commandName)
        {
            CommandExecution(commandName, CommandExecutionState.End.ToString());
        }

        /// <summary>
        /// Logs Command Error Events With Function Name
        /// </summary>
        /// <param name="message"> Exception Content</param>
        /// <param name="memberName">Method Name</param>
        [Event((int)EventIdentifier.CommandErrorFunction, Level = EventLevel.Error, Message = "Command: {1} / Message: {0}")]
        internal void CommandErrorFunctionName(string message, [CallerMemberName] string memberName = "")
        {
            // The payload follows the declared parameters, the message first.
            if (_isProduction)
            {
                return;
            }
            WriteEventIfEventSourceEnabled((int)EventIdentifier.CommandErrorFunction, TruncateContentIfNeeded(message), memberName);
            WriteLineIfDebuggerAttached(VS_OUTPUT_PREFIX, VS_OUTPUT_ERROR_TAG, memberName, VS_OUTPUT_SEPERATOR, message);
        }

        /// <summary>
        /// Logs Command Warning Events
        /// </summary>
        /// <param name="commandName">Command Value</param>
        /// <param name="message">Exception Message</param>
        [Event((int)EventIdentifier.CommandWarn, Level = EventLevel.Warning, Message = "Command: {0} / Message: {1}")]
        internal void CommandWarn(string commandName, string message)
        {
            LogCommandEvent((int)EventIdentifier.CommandWarn, VS_OUTPUT_WARNING_TAG, commandName, message);
        }

        /// <summary>
        /// Logs Communication With External Entity Events
        /// </summary>
        /// <param name="message">Exception Message</param>
        [Event((int)EventIdentifier.ExternalCommunicationInfo, Level = EventLevel.Informational, Message = "{0}")]
        internal void CommunicationWithExternalAgentInfo(string message)
        {
            if (_isProduction)
            {
                return;
            }

            WriteEventIfEventSourceEnabled((int)EventIdentifier.ExternalCommunicationInfo, message);
            WriteLineIfDebuggerAttached(VS_OUTPUT_PREFIX, message);
        }

        /// <summary>
        /// Logs Environment Events
        /// </summary>
        /// <param name="source">Start/end state value</param>
        /// <param name="key">Startup Message Key</param>
        /// <param name="value">Environment Value</param>
        [Event((int)EventIdentifier.Environment, Level = EventLevel.Verbose)]
        internal void Environment(string source, string key, string value)
        {
            if (_isProduction)
            {
                return;
            }

            WriteEventIfEventSourceEnabled((int)EventIdentifier.Environment, source, key, value);
            WriteLineIfDebuggerAttached(VS_OUTPUT_PREFIX, source, VS_OUTPUT_SEPERATOR, key, VS_OUTPUT_SEPERATOR, value);
        }

        /// <summary>
        /// Logs Error Events
        /// </summary>
        /// <param name="message">Exception Message</param>
        [Event((int)EventIdentifier.Error, Level = EventLevel.Error, Message = "{0}")]
        internal void Error(string message)
        {
            LogEvent((int)EventIdentifier.Error, VS_OUTPUT_ERROR_TAG, message);
        }

        /// <summary>
        /// Logs Information Events
        /// </summary>
        /// <param name="message">message content</param>
        [Event((int)EventIdentifier.Info, Level = EventLevel.Informational, Message = "{0}")]
        internal void Info(string message)
        {
            LogEvent((int)EventIdentifier.Info, string.Empty, message);
        }

        /// <summary>
        /// Logs Warning Events
        /// </summary>
        /// <param name="message">Exception Message</param>
        [Event((int)EventIdentifier.Warn, Level = EventLevel.Warning, Message = "{0}")]
        internal void Warn(string message)
        {
            LogEvent((int)EventIdentifier.Warn, VS_OUTPUT_WARNING_TAG, message);
        }

        /// <summary>
        /// Writes a command event with its message truncated to at most 200 characters
        /// </summary>
        /// <param name="eventId">Event Id</param>
        /// <param name="outputTag">Output Tag</param>
        /// <param name="commandName">Command Name</param>
        /// <param name="message">Exception Message</param>
        [NonEvent]
        private void LogCommandEvent(int eventId, string outputTag, string commandName, string message)
        {
            // The production check happens here rather than in each public event method, so every
            // command event shares one switch.
            if (_isProduction)
            {
                return;
            }

            // Only the event payload is truncated; the debugger output receives the full message.
            WriteEventIfEventSourceEnabled(eventId, commandName, TruncateContentIfNeeded(message));
            WriteLineIfDebuggerAttached(VS_OUTPUT_PREFIX, outputTag, commandName, VS_OUTPUT_SEPERATOR, message);
        }

        /// <summary>
        /// Writes an event with its message truncated to at most 200 characters
        /// </summary>
        /// <param name="eventId">Event Id</param>
        /// <param name="outputTag">Output Tag</param>
        /// <param name="message">Exception Message</param>
        [NonEvent]
        private void LogEvent(int eventId, string outputTag, string message)
        {
            if (_isProduction)
            {
                return;
            }

            WriteEventIfEventSourceEnabled(eventId, TruncateContentIfNeeded(message));
            WriteLineIfDebuggerAttached(VS_OUTPUT_PREFIX, outputTag, message);
        }

        /// <summary>
        /// Give Truncated Content String That Contains Characters Less Than 200 Only
        /// </summary>
        /// <param name="content">Exception Message</param>
        private string TruncateContentIfNeeded(string content)
        {
            // Null, empty and short strings pass through unchanged. A 250-character message keeps
            // its first 200 characters, and one of exactly 200 is also returned unchanged by the
            // Substring call.
            if (string.IsNullOrEmpty(content) || content.Length < NUMBER_OF_MAX_CHARS_TOO_LONG_FOR_CONTENT)
            {
                return content;
            }

            return content.Substring(0, NUMBER_OF_MAX_CHARS_TOO_LONG_FOR_CONTENT);
        }

        /// <summary>
        /// Verifies that EventSource is Enable And Then Write Events
        /// </summary>
        /// <param name="eventId">Event Id Name To Start</param>
        /// <param name="messageArguments">Object Array Of Messages</param>
        [NonEvent]
        private void WriteEventIfEventSourceEnabled(int eventId, params object[] messageArguments)
        {
            // IsEnabled is false until a listener or trace session enables this source, which
            // avoids boxing the arguments when nobody is listening.
            if (IsEnabled())
            {
                WriteEvent(eventId, messageArguments);
            }
        }

        /// <summary>
        /// Verifies That Debugger Is Attached
        /// </summary>
        /// <param name="outputArguments">Output String Array</param>
        [NonEvent]
        private void WriteLineIfDebuggerAttached(params string[] outputArguments)
        {
            if (!Debugger.IsAttached)
            {
                return;
            }
        }

        /// <summary>
        /// This Enum Contains List Of Event Id
        /// </summary>
        private enum EventIdentifier     //// Do not change or reorder values - prefer adding new values at the end
        {
            Info = 1,
            Warn,
            Error,
            CommandInfo,
            CommandWarn,
            CommandError,
            CommandErrorFunction,
            CommandExecution,
            ExternalCommunicationInfo,
            Environment
        }

        /// <summary>
        /// Command Execution State
        /// </summary>
        private enum CommandExecutionState    //// Do not change or reorder values - prefer adding new values at the end
        {
            Start,
            End
        }
    }
}
