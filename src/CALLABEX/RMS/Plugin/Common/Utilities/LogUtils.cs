/*
 * Wraps log4net in a lazily created singleton. It loads an XML configuration file, replaces the
 * repository's level names with the names of its own LogLevel enum, and keeps a lock-guarded table
 * that maps logger names to log4net loggers. Callers first run Initialize, then register a name
 * with AssignLogger and pass that name to Log, LogFormatted or LogException; a name that was never
 * registered is dropped silently. Other methods attach console, file, memory, remoting or UDP
 * appenders to the root logger at run time, and read back or clear memory appenders. MethodWrapper
 * writes entry and exit lines around a using block, and most methods swallow their own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace CALLABEX.RMS.Plugin.Common.Utilities
{
    /// <summary>
    /// LogUtils provides a simple facility for dynamically configuring a log4net logging environment.
    /// </summary>
    public class LogUtils
    {
        #region Constants

        /// <summary>
        /// Default PatternLayout used when a sink gets no format of its own. It writes the UTC time
        /// in ISO 8601 with a trailing Z, the level left-justified in 9 columns, the thread in 7
        /// columns and only the last dot-separated part of the logger name, so a logger "A.B.C"
        /// shows as "C".
        /// </summary>
        private const string DefaultLogEntryFormat = "%utcdate{ISO8601}Z [%-9level] [%-7thread] [%logger{1}] | %message%newline";

        #endregion

        /// <summary>
        /// Errors on the side of returning something log4net doesn't recognize over throwing.
        /// </summary>
        /// <param name="levelName">The name of the level (DEBUG, debug, DeBuG, etc.)</param>
        /// <returns>A LogLevel that represents the level referenced by levelName, or LogLevel.Off.</returns>
        public LogUtils.LogLevel LogLevelFromName(string levelName)
        {
            // Enum.TryParse with ignoreCase true turns "info", "INFO" and "Info" into
            // LogLevel.Info. A name that is not an enum member, such as "warn" (the member is
            // Warning), fails the parse.
            LogLevel level;
            if (!Enum.TryParse(levelName, true, out level))
            {
                // Failed parses, including a null name, fall back to Off rather than throwing.
                // Once converted through ConvertLevel, Off maps to int.MaxValue, so the result
                // disables output instead of enabling everything.
                level = LogLevel.Off;
            }

            // Only the enum member's name matters downstream, because ConvertLevel looks the level
            // up by ToString in the repository's LevelMap.
            return level;
        }

        /// <summary>
        /// Name of the logger that LogUtils uses for its own diagnostics. Initialize sets it from
        /// AssignLogger, so it stays null until initialization reaches that step.
        /// </summary>
        private string _internalLoggerName;

        /// <summary>
        /// Maps each registered logger name to its log4net logger. Every logging call looks its
        /// logger up here. The dictionary also serves as the lock object, so lookups, level checks
        /// and the writes themselves run one thread at a time.
        /// </summary>
        private Dictionary<string, ILog> _nameToLoggerMap = new Dictionary<string, ILog>(16);

        #region Enums

        /// <summary>
        /// Member names are lowercase because ToString of the chosen member is pasted directly into
        /// the remoting URL as its scheme.
        /// </summary>
        public enum RemotingProtocol
        {
            tcp,
            http,
            https
        }

        /// <summary>
        /// The integer values only order the members. The thresholds log4net actually applies come
        /// from the values Initialize registers under each member's name.
        /// </summary>
        public enum LogLevel
        {
            All = 0, User1 = 1, User2 = 2, User3 = 3, User4 = 4,
            User5 = 5, User6 = 6, User7 = 7, User8 = 8, User9 = 9,
            User10 = 10, User11 = 11, User12 = 12, User13 = 13, User14 = 14,
            User15 = 15, User16 = 16, User17 = 17, User18 = 18, User19 = 19,
            User20 = 20, Verbose = 21, Finest = 22, Trace = 23, Finer = 24,
            Debug = 25, Fine = 26, Info = 27, Notice = 28, Warning = 29,
            Error = 30, Severe = 31, Critical = 32, Alert = 33, Fatal = 34,
            Emergency = 35, Off = 36
        }

        #endregion

        /// <summary>
        /// Exception property names that LogExceptionImpl skips while dumping properties.
        /// StackTrace is left out here because it is printed afterwards line by line, and Data is
        /// not printed at all.
        /// </summary>
        private List<string> _ignoredExceptionProperties = new List<string>() { "Data", "StackTrace" };
        /// <summary>
        /// The single shared instance, created on first access to Instance.
        /// </summary>
        private static LogUtils _instance;
        private static readonly object _instanceLock = new object();
        /// <summary>
        /// Every read takes the lock, so concurrent first accesses still produce one instance.
        /// Getting the instance does not run Initialize; that has to be called separately.
        /// </summary>
        public static LogUtils Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new LogUtils();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to get an object.
        /// </summary>
        private LogUtils()
        {
        }

        /// <summary>
        /// Initializes the LogUtils instance without a configuration file path. The path is then
        /// taken from RMSServer.RMSGlobalOptions.ConfigurationPath, or "C:" when that is unavailable.
        /// </summary>
        public void Initialize()
        {
            // A null path sends Initialize(string) down its fallback branch, which asks a COM
            // object for the path or uses "C:".
            this.Initialize(null);
        }

        /// <summary>
        /// Initializes this singleton instance of logging utilities. We do this to manage that the
        /// level-names we acquire from the calling processes will be the level-names we use, and not
        /// the log4net defaults. As long as modern applications are using a modern logging convention
        /// (OFF, FATAL, ERROR, WARN, INFO, DEBUG TRACE, ALL) then we should never have more than our
        /// desired values here.
        /// </summary>
        /// <param name="configurationFilePath">Path to the directory containing the PluginLoggingConfiguration.xml file.</param>
        public void Initialize(string configurationFilePath)
        {
            // Once an initialization has succeeded, later calls return here without reloading the
            // configuration or rebuilding the level map. A failed attempt leaves the flag false,
            // so it can be retried.
            if (this._initialized)
            {
                return;
            }

            try
            {
                // Both null and empty paths trigger the lookup.
                if (string.IsNullOrEmpty(configurationFilePath))
                {
                    object rmsGlobalOptionsObject = null;

                    try
                    {
                        // The COM object is found by ProgID. With throwOnError true, a missing
                        // registration throws instead of returning null, and the catch below turns
                        // that into the "C:" fallback.
                        rmsGlobalOptionsObject = Activator.CreateInstance(
                            Type.GetTypeFromProgID("RMSServer.RMSGlobalOptions", throwOnError: true));
                    }
                    catch (Exception ex1)
                    {
                        rmsGlobalOptionsObject = null;
                    }

                    if (rmsGlobalOptionsObject != null)
                    {
                        // The ConfigurationPath property is read through late binding, because the
                        // COM type is only known at run time.
                        configurationFilePath = (string)(rmsGlobalOptionsObject.GetType()
                            .InvokeMember("ConfigurationPath", BindingFlags.GetProperty, null, rmsGlobalOptionsObject, null));
                    }
                    else
                    {
                        // With this fallback, on Windows the file looked for becomes
                        // "C:\PluginLoggingConfiguration.xml".
                        configurationFilePath = "C:";
                    }
                }

                // On Windows the separator is a backslash, so a configuration path of "D:\cfg"
                // yields "D:\cfg\PluginLoggingConfiguration.xml".
                var separatorString = Convert.ToString(Path.DirectorySeparatorChar);

                var loggingConfigurationFileName = $@"{configurationFilePath}{separatorString}PluginLoggingConfiguration.xml";
                // ConfigureAndWatch loads the XML into the default repository and reloads it
                // whenever the file changes, so later edits take effect without a restart.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(loggingConfigurationFileName));
                // Registers LogUtils' own logger. The parameterless overload names it after the
                // calling method's declaring type. While this call runs, _internalLoggerName is
                // still null, so the "Assigning" message inside AssignLogger fails its lookup and
                // is dropped.
                _internalLoggerName = this.AssignLogger();
                // The first message written through the internal logger, which is now registered.
                Log(_internalLoggerName, LogLevel.Debug, "LogUtils initialized.");

                // This is set only after configuration and logger registration have both
                // succeeded.
                this._initialized = true;
            }
            catch (Exception creationException)
            {
                // This is necessary so that LogUtils can be used in static initialization contexts.
            }

            // The level map is rebuilt outside the try, so it is replaced even when loading the
            // configuration failed. That keeps ConvertLevel lookups working in either case.
            ILoggerRepository repository = LogManager.GetRepository();
            // Clearing removes log4net's default names, so afterwards only the LogLevel member
            // names resolve. Clearing first also lets a retried Initialize add the same names
            // again.
            repository.LevelMap.Clear();
            // All takes the lowest possible value, so a threshold of All lets every event through.
            repository.LevelMap.Add(LogLevel.All.ToString(), int.MinValue);
            // The twenty User levels take values 1001 to 1020. They sit just above All and below
            // the built-in log4net values used for the other members.
            repository.LevelMap.Add(LogLevel.User1.ToString(), 1001);
            repository.LevelMap.Add(LogLevel.User2.ToString(), 1002);
            repository.LevelMap.Add(LogLevel.User3.ToString(), 1003);
            repository.LevelMap.Add(LogLevel.User4.ToString(), 1004);
            repository.LevelMap.Add(LogLevel.User5.ToString(), 1005);
            repository.LevelMap.Add(LogLevel.User6.ToString(), 1006);
            repository.LevelMap.Add(LogLevel.User7.ToString(), 1007);
            repository.LevelMap.Add(LogLevel.User8.ToString(), 1008);
            repository.LevelMap.Add(LogLevel.User9.ToString(), 1009);
            repository.LevelMap.Add(LogLevel.User10.ToString(), 1010);
            repository.LevelMap.Add(LogLevel.User11.ToString(), 1011);
            repository.LevelMap.Add(LogLevel.User12.ToString(), 1012);
            repository.LevelMap.Add(LogLevel.User13.ToString(), 1013);
            repository.LevelMap.Add(LogLevel.User14.ToString(), 1014);
            repository.LevelMap.Add(LogLevel.User15.ToString(), 1015);
            repository.LevelMap.Add(LogLevel.User16.ToString(), 1016);
            repository.LevelMap.Add(LogLevel.User17.ToString(), 1017);
            repository.LevelMap.Add(LogLevel.User18.ToString(), 1018);
            repository.LevelMap.Add(LogLevel.User19.ToString(), 1019);
            repository.LevelMap.Add(LogLevel.User20.ToString(), 1020);
            // From here on, each member reuses the value of the matching log4net built-in level,
            // so these levels compare with configuration-file levels exactly as log4net's own
            // would. Warning takes Level.Warn's value.
            repository.LevelMap.Add(LogLevel.Verbose.ToString(), Level.Verbose.Value);
            repository.LevelMap.Add(LogLevel.Finest.ToString(), Level.Finest.Value);
            repository.LevelMap.Add(LogLevel.Trace.ToString(), Level.Trace.Value);
            repository.LevelMap.Add(LogLevel.Finer.ToString(), Level.Finer.Value);
            repository.LevelMap.Add(LogLevel.Debug.ToString(), Level.Debug.Value);
            repository.LevelMap.Add(LogLevel.Fine.ToString(), Level.Fine.Value);
            repository.LevelMap.Add(LogLevel.Info.ToString(), Level.Info.Value);
            repository.LevelMap.Add(LogLevel.Notice.ToString(), Level.Notice.Value);
            repository.LevelMap.Add(LogLevel.Warning.ToString(), Level.Warn.Value);
            repository.LevelMap.Add(LogLevel.Error.ToString(), Level.Error.Value);
            repository.LevelMap.Add(LogLevel.Severe.ToString(), Level.Severe.Value);
            repository.LevelMap.Add(LogLevel.Critical.ToString(), Level.Critical.Value);
            repository.LevelMap.Add(LogLevel.Alert.ToString(), Level.Alert.Value);
            repository.LevelMap.Add(LogLevel.Fatal.ToString(), Level.Fatal.Value);
            repository.LevelMap.Add(LogLevel.Emergency.ToString(), Level.Emergency.Value);
            // Off takes int.MaxValue, so no event level can reach it.
            repository.LevelMap.Add(LogLevel.Off.ToString(), int.MaxValue);
        }

        /// <summary>
        /// By convention, you should log using a logger named after the actual class itself. This method creates a logger
        /// named after the calling class and associates it into our log table.
        /// </summary>
        /// <returns>The logger name that was assigned to the logger.</returns>
        public string AssignLogger()
        {
            // StackTrace(1) skips this method's frame, so frame 0 is the caller. The logger is
            // then named after the caller's declaring type, written as its full
            // namespace-qualified name.
            string actualType = new StackTrace(1).GetFrame(0).GetMethod().DeclaringType.ToString();
            return this.AssignLogger(actualType);
        }

        /// <summary>
        /// By convention, you should log using a logger named after the actual class itself. This method creates a logger and associates it into our log table.
        /// It is exposed here in case someone wants to use a different naming convention. If the logger name is already in use, the original association is kept.
        /// </summary>
        /// <param name="loggerName">The name of the logger to assign.</param>
        /// <returns>The logger name that was assigned to the logger.</returns>
        public string AssignLogger(string loggerName)
        {
            // Any failure here, such as a null name or a duplicate key, is swallowed. The name is
            // still returned to the caller.
            try
            {
                // This message goes through the internal logger and is dropped unless that logger
                // is registered and Debug is enabled for it.
                this.LogFormatted(_internalLoggerName, LogLevel.Debug, "Assigning a logger instance to {0}", loggerName);
                lock (this._nameToLoggerMap)
                {
                    // Dictionary.Add throws on an existing key, which the catch absorbs.
                    // Registering the same name twice keeps the first logger, and a null name
                    // registers nothing.
                    this._nameToLoggerMap.Add(loggerName, LogManager.GetLogger(loggerName));
                }
            }
            catch (Exception logException)
            {
                // Handle a silent configuration failure semi-gracefully. This is a convenience method.
            }

            return loggerName;
        }

        /// <summary>
        /// Creates or reuses a root-logger appender with the given name, then sets its properties
        /// by reflection. It returns the configured appender, or null if any step after the
        /// argument checks fails.
        /// </summary>
        private IAppender EnableAppender(Type appenderType, string appenderName, Dictionary<string, object> appenderProperties)
        {
            if (null == appenderType)
            {
                // These two argument checks run before the try, so they are the only failures this
                // method lets reach its callers.
                throw new ArgumentNullException("appenderType");
            }

            if (null == appenderName)
            {
                throw new ArgumentNullException("appenderName");
            }

            // The repository must be a log4net Hierarchy, because appenders are attached to its
            // Root logger.
            Hierarchy h = (Hierarchy)LogManager.GetRepository();
            IAppender retval;
            try
            {
                // If there's already an appender with that name, we'll just reuse it, otherwise we'll make a new one.
                IAppender newAppender = null;
                // Looking the appender up by name first means that repeated calls with the same
                // name reconfigure one appender instead of stacking duplicates on the root.
                if (null == (newAppender = h.Root.GetAppender(appenderName)))
                {
                    // The appender type needs a public parameterless constructor. A new instance
                    // is attached to the root before it is configured and activated.
                    newAppender = (IAppender)Activator.CreateInstance(appenderType);
                    h.Root.AddAppender(newAppender);
                }

                PropertyInfo namePropertyInfo = newAppender.GetType().GetProperty("Name");
                // Name is set on reused appenders as well, which leaves it unchanged for them.
                namePropertyInfo.SetValue(newAppender, appenderName, null);
                if (null != appenderProperties)
                {
                    // Keys are applied in dictionary order.
                    foreach (var miscProperty in appenderProperties.Keys)
                    {
                        try
                        {
                            // An unknown key makes GetProperty return null, and a value of the
                            // wrong type makes SetValue throw. Either way the inner catch skips
                            // only that property, so typos in keys go unnoticed.
                            PropertyInfo curPropertyInfo = newAppender.GetType().GetProperty(miscProperty);
                            curPropertyInfo.SetValue(newAppender, appenderProperties[miscProperty], null);
                        }
                        catch (Exception) { }
                    }
                }

                // ActivateOptions is called last, after all properties are in place, because
                // log4net appenders apply their settings (such as opening a file) only when
                // activated.
                MethodInfo privateActivateOptionsMethod = newAppender.GetType().GetMethod("ActivateOptions");
                privateActivateOptionsMethod.Invoke(newAppender, new object[] { });
                retval = newAppender;
            }
            catch (Exception ex)
            {
                // Any failure after the argument checks becomes a null result, which none of the
                // sink helpers inspect.
                retval = null;
            }

            return retval;
        }

        private void EnableConsoleSink(LogLevel logLevel)
        {
            // A null name makes the three-argument overload fall back to the name
            // "ConsoleAppender", so all unnamed console sinks share one appender.
            EnableConsoleSink(null, logLevel, null);
        }

        private void EnableConsoleSink(LogLevel logLevel, string logLineFormat)
        {
            this.EnableConsoleSink(null, logLevel, logLineFormat);
        }

        private void EnableConsoleSink(string sinkName, LogLevel logLevel, string logLineFormat)
        {
            try
            {
                // A null or empty format selects DefaultLogEntryFormat. The layout must be
                // activated before use so that its pattern is parsed.
                var layout = new PatternLayout(String.IsNullOrEmpty(logLineFormat) ? DefaultLogEntryFormat : logLineFormat);
                layout.ActivateOptions();

                // Threshold is the converted log4net level, so this appender drops events below
                // logLevel regardless of what a logger passes to it.
                var miscSinkProperties = new Dictionary<string, object>() { { "Layout", layout }, { "Threshold", ConvertLevel(logLevel) } };
                // Passing an existing name reconfigures that console appender in place.
                this.EnableAppender(typeof(ConsoleAppender), String.IsNullOrEmpty(sinkName) ? typeof(ConsoleAppender).Name : sinkName, miscSinkProperties);
            }
            catch (Exception logbackConfigurationException)
            {
            }
        }

        private void EnableFileSink(string sinkName, LogLevel logLevel, string logLineFormat, string filePath, bool append)
        {
            // This check sits outside the try, so a missing path reaches the caller as
            // ArgumentNullException, while every later failure is swallowed.
            if (String.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }
            try
            {
                var layout = new PatternLayout(String.IsNullOrEmpty(logLineFormat) ? DefaultLogEntryFormat : logLineFormat);
                layout.ActivateOptions();

                // AppendToFile false truncates the file on activation, and true keeps existing
                // content. Without a sink name, the appender is called "FileAppender".
                var miscSinkProperties = new Dictionary<string, object>() { { "File", filePath }, { "AppendToFile", append }, { "Layout", layout }, { "Threshold", ConvertLevel(logLevel) } };
                this.EnableAppender(typeof(FileAppender), String.IsNullOrEmpty(sinkName) ? typeof(FileAppender).Name : sinkName, miscSinkProperties);
            }
            catch (Exception e)
            {
                // Handle a silent configuration failure semi-gracefully. This is a convenience method.
            }
        }

        public void CreateMemorySink(string sinkName, LogLevel logLevel, string logLineFormat)
        {
            // Memory sinks have to be named, because the read and clear methods find them by that
            // name on the root logger.
            if (String.IsNullOrEmpty(sinkName))
            {
                throw new ArgumentNullException("sinkName");
            }
            try
            {
                var layout = new PatternLayout(String.IsNullOrEmpty(logLineFormat) ? DefaultLogEntryFormat : logLineFormat);
                layout.ActivateOptions();

                // FixFlags.All captures volatile event data such as thread, message and properties
                // at logging time, so the values are still right when the events are read back
                // later from another thread.
                var miscSinkProperties = new Dictionary<string, object>() { { "Fix",FixFlags.All }, { "Layout", layout }, { "Threshold", ConvertLevel(logLevel) } };
                this.EnableAppender(typeof(MemoryAppender), sinkName, miscSinkProperties);
            }
            catch (Exception e)
            {
                // Handle a silent configuration failure semi-gracefully. This is a convenience method.
            }
        }

        /// <summary>
        /// Returns one string per captured event, holding only its rendered message, so the layout
        /// given to CreateMemorySink does not shape these strings.
        /// </summary>
        public List<string> MemorySinkMessagesList(string sinkName)
        {
            var retval = new List<string>(0);
            try
            {
                var repo = (Hierarchy)LogManager.GetRepository();
                // If an appender with this name exists but is not a MemoryAppender, the cast
                // throws and the catch returns the empty list. A missing appender gives null,
                // which also leaves the list empty.
                MemoryAppender ma = (MemoryAppender)repo.Root.GetAppender(sinkName);

                if (null != ma)
                {
                    // GetEvents returns what the appender holds at this moment. It does not clear
                    // it, so repeated calls return the same events plus any new ones until
                    // ClearMemorySink runs.
                    retval = this.EventsToStringList(ma.GetEvents());
                }
            }
            catch (Exception exn)
            {
            }

            return retval;
        }

        /// <summary>
        /// Same lookup as MemorySinkMessagesList, but joined into one string with a newline after
        /// each message. It returns string.Empty when the sink is missing or of another type.
        /// </summary>
        public string MemorySinkMessagesString(string sinkName)
        {
            string retval = string.Empty;
            try
            {
                var repo = (Hierarchy)LogManager.GetRepository();
                MemoryAppender ma = (MemoryAppender)repo.Root.GetAppender(sinkName);

                if (null != ma)
                {
                    retval = this.EventsToString(ma.GetEvents());
                }
            }
            catch (Exception exn)
            {
            }

            return retval;
        }
        
        /// <summary>
        /// Empties the named memory appender's buffer. A missing name, or an appender of another
        /// type, leaves everything untouched.
        /// </summary>
        public void ClearMemorySink(string sinkName)
        {
            try
            {
                var repo = (Hierarchy)LogManager.GetRepository();
                MemoryAppender ma = (MemoryAppender)repo.Root.GetAppender(sinkName);

                if (null == ma)
                {
                    return;
                }

                ma.Clear();
            }
            catch (Exception exn)
            {
                // Memory sinks are only there for a short time.
            }
        }

        /// <summary>
        /// Parses the protocol name without regard to case, so "HTTPS" selects https. A null or
        /// unrecognised name falls back to tcp.
        /// </summary>
        private void EnableRemotingSink(string sinkName, LogLevel logLevel, string logLineFormat, string hostName, int portNumber, string remotingProtocol)
        {
            RemotingProtocol mappedProtocol;
            if (!Enum.TryParse(remotingProtocol, true, out mappedProtocol))
            {
                mappedProtocol = RemotingProtocol.tcp;
            }

            this.EnableRemotingSink(sinkName, logLevel, logLineFormat, hostName, portNumber, mappedProtocol);
        }

        /// <summary>
        /// Both names are checked outside the try, so null or empty values reach the caller as
        /// ArgumentNullException.
        /// </summary>
        private void EnableRemotingSink(string sinkName, LogLevel logLevel, string logLineFormat, string hostName, int portNumber, RemotingProtocol remotingProtocol)
        {
            if (String.IsNullOrEmpty(sinkName))
            {
                throw new ArgumentNullException("sinkName");
            }
            if (String.IsNullOrEmpty(hostName))
            {
                throw new ArgumentNullException("hostName");
            }

            try
            {
                var layout = new PatternLayout(String.IsNullOrEmpty(logLineFormat) ? DefaultLogEntryFormat : logLineFormat);
                layout.ActivateOptions();

                var miscSinkProperties = new Dictionary<string, object>()
                    {
                        { "Sink", @"" + remotingProtocol.ToString() + @"://" + hostName + ":" + portNumber + "/" + sinkName},
                        { "Lossy", false },
                        { "BufferSize", 1 },
                        { "Fix",FixFlags.All },
                        { "Layout", new SimpleLayout() },
                        { "Threshold", ConvertLevel(logLevel) }
                    };
                // The appender is registered under sinkName, so a second call with the same name
                // re-points the existing remoting appender.
                this.EnableAppender(typeof(RemotingAppender), sinkName, miscSinkProperties);
            }
            catch (Exception e)
            {
                // Handle a silent configuration failure semi-gracefully. This is a convenience method.
            }
        }

        /// <summary>
        /// Sends events as log4j-schema XML over UDP to the given address and port.
        /// </summary>
        private void EnableUdpSink(string sinkName, LogLevel logLevel, string logLineFormat, string ipv4HostAddress, int portNumber)
        {
            if (String.IsNullOrEmpty(sinkName))
            {
                throw new ArgumentNullException("sinkName");
            }

            if (String.IsNullOrEmpty(ipv4HostAddress))
            {
                throw new ArgumentNullException("ipv4HostAddress");
            }

            try
            {
                IPAddress verifyHostAddress;
                // An unparseable address throws ArgumentException inside the try, which the catch
                // below swallows, so a bad address only results in no appender.
                if (!IPAddress.TryParse(ipv4HostAddress, out verifyHostAddress))
                {
                    throw new ArgumentException("ipv4HostAddress must be an IPv4 address.");
                }

                // The address is parsed again here. The earlier TryParse has already confirmed
                // that this will succeed.
                var miscSinkProperties = new Dictionary<string, object>()
                    {
                        { "RemoteAddress", IPAddress.Parse(ipv4HostAddress) },
                        { "RemotePort", portNumber },
                        { "Layout", new XmlLayoutSchemaLog4j() },
                        { "Threshold", ConvertLevel(logLevel) }
                    };
                this.EnableAppender(typeof(UdpAppender), sinkName, miscSinkProperties);
            }
            catch (Exception e)
            {
                // Handle a silent configuration failure semi-gracefully. This is a convenience method.
            }
        }

        /// <summary>
        /// Logs a message to the logging system using the specified logger.
        /// </summary>
        public void LogFormatted(string loggerName, LogLevel logLevel, string format, object arg0)
        {
            // Every LogFormatted overload follows the same order: look up the logger, check the
            // level, and only then format. Formatting cost is skipped for disabled levels, and
            // format errors or a null logger name are swallowed.
            try
            {
                ILog logger;

                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        // Names never passed to AssignLogger are silently dropped, with no
                        // fallback logger.
                        return;
                    }

                    // Checking before String.Format means a disabled Debug call never builds its
                    // message.
                    if (!logger.Logger.IsEnabledFor(ConvertLevel(logLevel)))
                    {
                        return;
                    }

                    // A format string that refers to an index beyond arg0, such as "{1}", throws
                    // FormatException, which the outer catch absorbs, so nothing is logged.
                    var message = String.Format(format, arg0);
                    this.LogImpl(ref logger, ref logLevel, ref message);
                }
            }
            catch (Exception logException)
            {
            }
        }

        /// <summary>
        /// Logs a message to the logging system using the specified logger.
        /// </summary>
        public void LogFormatted(string loggerName, LogLevel logLevel, string format, object arg0, object arg1)
        {
            try
            {
                ILog logger;

                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        return;
                    }

                    if (!logger.Logger.IsEnabledFor(ConvertLevel(logLevel)))
                    {
                        return;
                    }

                    // With format "{0}-{1}" and arguments 1 and 2, the message is "1-2".
                    var message = String.Format(format, arg0, arg1);
                    this.LogImpl(ref logger, ref logLevel, ref message);
                }
            }
            catch (Exception logException)
            {
            }
        }

        /// <summary>
        /// Logs a message to the logging system using the specified logger.
        /// </summary>
        public void LogFormatted(string loggerName, LogLevel logLevel, string format, object arg0, object arg1, object arg2)
        {
            try
            {
                ILog logger;

                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        return;
                    }

                    if (!logger.Logger.IsEnabledFor(ConvertLevel(logLevel)))
                    {
                        return;
                    }

                    var message = String.Format(format, arg0, arg1, arg2);
                    this.LogImpl(ref logger, ref logLevel, ref message);
                }
            }
            catch (Exception logException)
            {
            }
        }

        /// <summary>
        /// Logs a message to the logging system using the specified logger.
        /// </summary>
        public void LogFormatted(string loggerName, LogLevel logLevel, string format, params object[] args)
        {
            try
            {
                ILog logger;

                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        return;
                    }

                    if (!logger.Logger.IsEnabledFor(ConvertLevel(logLevel)))
                    {
                        return;
                    }

                    // Arguments are formatted with the current culture. The overload below takes
                    // an explicit provider instead.
                    var message = String.Format(format, args);
                    this.LogImpl(ref logger, ref logLevel, ref message);
                }
            }
            catch (Exception logException)
            {
            }
        }

        /// <summary>
        /// Same as the params overload, but formatting uses the given provider, so with a de-DE
        /// culture a value of 1.5 renders as "1,5".
        /// </summary>
        public void LogFormatted(string loggerName, LogLevel logLevel, IFormatProvider provider, string format, params object[] args)
        {
            try
            {
                ILog logger;

                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        return;
                    }

                    if (!logger.Logger.IsEnabledFor(ConvertLevel(logLevel)))
                    {
                        return;
                    }

                    var message = String.Format(provider, format, args);
                    this.LogImpl(ref logger, ref logLevel, ref message);
                }
            }
            catch (Exception logException)
            {
            }
        }

        /// <summary>
        /// Logs a message to the logging system using the specified logger.
        /// </summary>
        public void Log(string loggerName, LogLevel logLevel, string message)
        {
            // Writes the message unchanged: no formatting happens, so braces in it are written as
            // they are.
            try
            {
                ILog logger;

                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        return;
                    }

                    if (!logger.Logger.IsEnabledFor(ConvertLevel(logLevel)))
                    {
                        return;
                    }

                    // The write itself stays inside the lock, so messages from different threads
                    // are never interleaved through this class.
                    this.LogImpl(ref logger, ref logLevel, ref message);
                }
            }
            catch (Exception logException)
            {
            }
        }

        private void LogImpl(ref ILog logger, ref LogLevel logLevel, ref string message)
        {
            try
            {
                // Passing typeof(LogUtils) as the stack boundary makes log4net take caller
                // location information from the frame just above LogUtils rather than from inside
                // this class.
                logger.Logger.Log(typeof(LogUtils), ConvertLevel(logLevel), message, null);
            }
            catch (Exception exn)
            {
            }
        }

        /// <summary>
        /// Splits an exception's stack trace into its lines. The result is empty when the exception
        /// has no stack trace, as with one that was created but never thrown.
        /// </summary>
        private List<string> ParseStackTrace(Exception e)
        {
            var retval = new List<string>();
            if (null == e.StackTrace)
            {
                return retval;
            }
            try
            {
                // Empty entries are removed, so blank lines never turn into empty log messages.
                retval.AddRange(e.StackTrace.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception topException)
            {
            }

            return retval;
        }

        /// <summary>
        /// Spits out an exception.
        /// </summary>
        public void LogException(string loggerName, Exception e)
        {
            try
            {
                // Exceptions logged without a level are written at Error.
                this.LogException(loggerName, LogLevel.Error, e);
            }
            catch (Exception exn)
            {
            }
        }

        /// <summary>
        /// Spits out an exception.
        /// </summary>
        public void LogException(string loggerName, LogLevel logLevel, Exception e)
        {
            try
            {
                // Starts the recursive dump with no indent. Inner exceptions add to the indent as
                // the recursion goes deeper.
                this.LogExceptionImpl(loggerName, logLevel, e, 0);
            }
            catch (Exception exn)
            {
            }
        }

        /// <summary>
        /// Writes an exception as a framed block: a header line, one "Name=value" line per public
        /// property, the stack trace lines, then a footer. Inner exceptions are dumped recursively
        /// as nested blocks indented four more spaces.
        /// </summary>
        private void LogExceptionImpl(string loggerName, LogLevel logLevel, Exception e, int indentAmount)
        {
            var indent = new string(' ', indentAmount);
            var safeCallingMethod = new StackFrame().GetMethod().ToString();

            // A null exception produces one line naming the method that received it, instead of an
            // empty block.
            if (null == e)
            {
                this.LogFormatted(loggerName, logLevel, "{0}<no exception type was passed to {1}>", indent, safeCallingMethod);
                return;
            }

            var exceptionTimeTicksString = String.Empty;
            var exceptionTypeNameString = String.Empty;
            var exceptionMessageString = String.Empty;

            var exceptionWrapperMessageString = String.Empty;
            var exceptionWrapperMessageUnderlineMessage = String.Empty;

            try
            {
                // The header and footer share one tick value taken when the exception is logged,
                // not when it was thrown. That lets a reader pair the two lines of a block even
                // when other output interleaves.
                exceptionTimeTicksString = DateTime.UtcNow.Ticks.ToString();
                exceptionTypeNameString = e.GetType().Name;
                // With type InvalidOperationException, the header reads
                // "/----<ticks>----InvalidOperationException----/" and the footer mirrors it with
                // backslashes.
                exceptionWrapperMessageString = String.Format(@"/----{0}----{1}----/", exceptionTimeTicksString, exceptionTypeNameString, exceptionMessageString);
                exceptionWrapperMessageUnderlineMessage = String.Format(@"\----{0}----{1}----\", exceptionTimeTicksString, exceptionTypeNameString, exceptionMessageString);
            }
            catch (Exception firstException)
            {
                // If building the framed lines fails, plain dashed lines are used, so the block is
                // still framed.
                exceptionWrapperMessageString = @"/---------------/";
                exceptionWrapperMessageUnderlineMessage = @"\---------------\";
            }

            this.LogFormatted(loggerName, logLevel, "{0}{1}", indent, exceptionWrapperMessageString);

            string key;
            object value;

            try
            {
                // Reflection does not promise a fixed property order, so the order of the
                // Name=value lines can differ between runtimes.
                foreach (PropertyInfo prop in e.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    key = prop.Name;
                    // The value is read before the ignore check, so a getter that throws stops the
                    // remaining properties. The catch below still lets the stack trace and footer
                    // be written.
                    value = prop.GetValue(e, null);

                    if (this._ignoredExceptionProperties.Contains(prop.Name))
                    {
                        continue;
                    }

                    // A non-null InnerException becomes a nested block rather than a Name=value
                    // line. A null one is printed as "InnerException=null".
                    if ("InnerException" == prop.Name && null != value)
                    {
                        this.LogExceptionImpl(loggerName, logLevel, (Exception)value, indentAmount + 4);
                    }
                    else
                    {
                        this.LogFormatted(loggerName, logLevel, "{0}{1}={2}", indent, key, null == value ? "null" : value.ToString());
                    }
                }
            }
            catch (Exception innerException)
            {
            }

            // Each stack frame line is logged separately, with the current indent, so nested
            // blocks stay visually aligned.
            foreach (string stackFrame in this.ParseStackTrace(e))
            {
                this.LogFormatted(loggerName, logLevel, "{0}{1}", indent, stackFrame);
            }

            this.LogFormatted(loggerName, logLevel, "{0}{1}", indent, exceptionWrapperMessageUnderlineMessage);
        }

        /// <summary>
        /// Reports whether the named logger would accept logLevel. It returns false for
        /// unregistered names, null names or any failure, which makes MethodWrapper switch itself
        /// off.
        /// </summary>
        private bool CanLogAtLevel(string loggerName, LogLevel logLevel)
        {
            ILog logger;
            try
            {
                lock (this._nameToLoggerMap)
                {
                    logger = null;
                    if (!this._nameToLoggerMap.TryGetValue(loggerName, out logger))
                    {
                        return false;
                    }
                    return logger.Logger.IsEnabledFor(ConvertLevel(logLevel));
                }
            }
            catch (Exception levelTestException)
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the enum member by its name in the repository's LevelMap, so the result depends
        /// on the names Initialize registered there.
        /// </summary>
        private Level ConvertLevel(LogLevel logLevel)
        {
            return LogManager.GetRepository().LevelMap[logLevel.ToString()];
        }

        /// <summary>
        /// Collects each event's rendered message, without layout formatting. A null array throws
        /// inside the try, and an empty list is returned.
        /// </summary>
        public List<string> EventsToStringList(LoggingEvent[] logEvents)
        {
            var retval = new List<string>(256);
            try
            {
                foreach (var line in logEvents)
                {
                    retval.Add(line.RenderedMessage);
                }
            }
            catch (Exception stringBuilderException)
            {
            }

            return retval;
        }

        /// <summary>
        /// Joins rendered messages with a newline after each one, so events "a" and "b" give "a",
        /// newline, "b", newline. The 200 characters per event only presize the buffer.
        /// </summary>
        public string EventsToString(LoggingEvent[] logEvents)
        {
            try
            {
                // A null array throws on Length here, and the method then returns String.Empty.
                var sb = new StringBuilder(logEvents.Length * 200);
                using (var textWriter = new StringWriter(sb))
                {
                    foreach (var line in logEvents)
                    {
                        sb.AppendLine(line.RenderedMessage);
                    }
                    textWriter.Flush();
                    textWriter.Close();
                    return sb.ToString();
                }
            }
            catch (Exception stringBuilderException)
            {
            }

            return String.Empty;
        }

        /// <summary>
        /// Wraps a method by generating a log entry via LogLevel.Trace on construction and one on Dispose.
        /// </summary>
        public class MethodWrapper : IDisposable
        {
            /// <summary>
            /// Both prefixes are eight characters long, so Dispose can swap one for the other in
            /// place without shifting the rest of the message.
            /// </summary>
            private const string EntryMessagePrefix = @"ENTER - ";
            private const string ExitMessagePrefix = @"EXIT  - ";

            private string _loggerName;
            /// <summary>
            /// The wrapper's level. ConstructorImpl sets it to Off when the logger cannot log at
            /// the requested level, and Dispose then writes nothing.
            /// </summary>
            private LogLevel _logLevel = LogLevel.Trace;
            private string _methodName = String.Empty;

            /// <summary>
            /// Holds the formatted argument list, such as " : (5, x)". It stays empty when there
            /// are no arguments.
            /// </summary>
            private StringBuilder _methodParams = new StringBuilder(0);
            /// <summary>
            /// Built once in the constructor and reused by Dispose, which only rewrites the prefix.
            /// </summary>
            private StringBuilder _messageBuilder = new StringBuilder(0);

            /// <summary>
            /// Logs at Trace by default. Intended for a using statement, so the exit line is
            /// written when the block ends, even on an exception.
            /// </summary>
            public MethodWrapper(string loggerName, params object[] va_list)
            {
                this.ConstructorImpl(loggerName, LogLevel.Trace, va_list);
            }

            public MethodWrapper(string loggerName, LogLevel logLevel, params object[] va_list)
            {
                this.ConstructorImpl(loggerName, logLevel, va_list);
            }

            private void ConstructorImpl(string loggerName, LogLevel logLevel, params object[] va_list)
            {
                // An empty name is reported through DebugUtils, but construction goes on. The
                // level check that follows then fails, and the wrapper switches to Off.
                if (String.IsNullOrEmpty(loggerName))
                {
                    DebugUtils.ShowExceptionAssert(new ArgumentNullException("logger"));
                }

                this._loggerName = loggerName;
                this._logLevel = logLevel;
                // Checking the level first skips the stack walk and string building entirely when
                // nothing would be written.
                if (!LogUtils.Instance.CanLogAtLevel(loggerName, logLevel))
                {
                    this._logLevel = LogUtils.LogLevel.Off;
                    return;
                }

                try
                {
                    // StackTrace(2) skips ConstructorImpl and the public constructor, so frame 0
                    // is the method that created the wrapper. Its text looks like "Void
                    // Foo(Int32)".
                    this._methodName = new StackTrace(2).GetFrame(0).GetMethod().ToString();
                    if (null != va_list && va_list.Length > 0)
                    {
                        this._methodParams.EnsureCapacity(128);
                        this._methodParams.Append(" : (");
                        // Arguments are joined with ", " and no trailing separator, so arguments 5
                        // and "x" give " : (5, x)". A null argument appends nothing, leaving a
                        // blank between the commas.
                        for (int index = 0; index < va_list.Length; index++)
                        {
                            this._methodParams.Append(va_list[index]);
                            if (va_list.Length - 1 > index)
                            {
                                this._methodParams.Append(", ");
                            }
                        }
                        this._methodParams.Append(")");
                    }

                    /// Had to resort to this since .Format was allocating a throw-away string.
                    this._messageBuilder.EnsureCapacity(this._methodName.Length + this._methodParams.Length + 16);
                    this._messageBuilder.Append(MethodWrapper.EntryMessagePrefix);
                    this._messageBuilder.Append(this._methodName);
                    // Appending the builder as an object appends its current text. With no
                    // arguments, the entry line is just the prefix plus the method text.
                    this._messageBuilder.Append((object)this._methodParams);

                    var entryMessage = this._messageBuilder.ToString();
                    // The entry line goes through Log, so it is dropped if the logger is
                    // unregistered by the time it runs.
                    LogUtils.Instance.Log(this._loggerName, this._logLevel, entryMessage);
                }
                catch (Exception messageException)
                {
                }
            }

            public void Dispose()
            {
                // Nothing is written when the name is empty or the constructor switched the level
                // to Off. The exit line therefore appears only when the entry line could also have
                // been written.
                if (String.IsNullOrEmpty(this._loggerName) || LogUtils.LogLevel.Off == this._logLevel)
                {
                    return;
                }

                try
                {
                    // Replacement is limited to the first eight characters, so "ENTER - " text
                    // appearing in the method name or arguments is left untouched. A second
                    // Dispose finds no entry prefix and logs the same exit line again.
                    this._messageBuilder.Replace(MethodWrapper.EntryMessagePrefix, MethodWrapper.ExitMessagePrefix, 0, MethodWrapper.EntryMessagePrefix.Length);
                    var exitMessage = this._messageBuilder.ToString();
                    // The exit line carries the same method text and arguments as the entry line,
                    // so the two can be matched.
                    LogUtils.Instance.Log(this._loggerName, this._logLevel, exitMessage);
                }
                catch (Exception messageException)
                {
                }
            }
        }

        /// <summary>
        /// Whether our configuration has been set.
        /// </summary>
        private bool _initialized;
    }
}
