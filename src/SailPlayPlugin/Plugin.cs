using System;
using System.Collections.Generic;
using Serilog;

namespace SailPlayPlugin
{
    /// <summary>
    ///     The integration's start and stop.
    /// </summary>
    public static class Plugin
    {
        #region Public methods

        /// <summary>
        /// Starts the integration and writes its startup message. It subscribes to nothing on the host,
        /// so it pushes nothing onto <paramref name="subscriptions"/>.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType,
            string releaseVersion)
        {
            Log.Information("{ProjectName:l} {ReleaseVersion:l} ({ReleaseType:l}) started on terminal {TerminalName:l}.",
                projectName, releaseVersion, releaseType, PluginContext.Operations.GetHostTerminal().Name);
        }

        public static void Stop()
        {
            Log.Information("Integration stopped.");
        }

        #endregion
    }
}
