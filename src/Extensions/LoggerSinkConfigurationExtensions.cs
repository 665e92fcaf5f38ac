/*
 * Adds an IikoSink() call to Serilog's WriteTo chain. It registers a sink that forwards events to
 * the host plugin log, with Verbose as its minimum level, so the sink filters out no level.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        #region Public methods

        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new IikoSink(formatProvider), LogEventLevel.Verbose);
        }

        #endregion
    }
}
