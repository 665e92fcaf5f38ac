using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Forwards Serilog events to the cash terminal's own log.
    /// </summary>
    public class IikoSink : ILogEventSink
    {
        #region Public Methods

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var renderMessage = logEvent.RenderMessage(_formatProvider);
            // Error and Fatal are written as errors with their exception, Information as info;
            // Verbose, Debug and Warning are all written as warnings.
            if (logEvent.Level >= LogEventLevel.Error && logEvent.Exception != null)
                PluginContext.Log.Error(renderMessage, logEvent.Exception);
            else if (logEvent.Level >= LogEventLevel.Error)
                PluginContext.Log.Error(renderMessage);
            else if (logEvent.Level == LogEventLevel.Information)
                PluginContext.Log.Info(renderMessage);
            else
                PluginContext.Log.Warn(renderMessage);
        }

        #endregion

        #region Data

        private readonly IFormatProvider _formatProvider;

        #endregion
    }
}
