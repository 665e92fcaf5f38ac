/*
 * Starts and stops the plugin inside the host front application. The constructor configures the
 * global Serilog logger, initializes the view session and runs the SailPlay plugin, handing it a
 * stack of disposables. Dispose undoes this in reverse: it stops the plugin, pops and disposes the
 * stack's entries, shuts the view session down and flushes the logger. In Dispose, each step
 * except the final flush catches its own exceptions, so one failure does not block the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Common;
using Sentry;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.Http;

namespace Plugin
{
    /// <summary>
    ///     Точка входа в плагин.
    /// </summary>
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        #region Public methods

        public EntryPoint()
        {
            // Created before the try block, so Dispose can still drain whatever was pushed even if
            // startup failed partway.
            subscriptions = new Stack<IDisposable>();

            // A failure at any step skips the later ones; the error is written to the host log
            // directly, which does not depend on the Serilog setup.
            try
            {
                // Runs first, so logging is configured before the view session and plugin start.
                InitializeComponents();
                ViewSession.Initialize();
                SailPlayPlugin.Plugin.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        #endregion

        #region Private methods

        private void InitializeComponents()
        {
            InitializeLogger();
            SailPlayPlugin.PluginContext.Initialize();
        }

        /// <summary>
        /// Builds the logger with three sinks. The Sentry sink sends Warning and above as events
        /// and keeps Information and above as breadcrumbs, at most 100.
        /// </summary>
        private static void InitializeLogger() =>
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Http(
                    Consts.ElkUrl,
                    queueLimitBytes: null,
                    textFormatter: null,
                    batchFormatter: null,
                    httpClient: null)
                .WriteTo.Sentry(options =>
                {
                    options.Dsn = Consts.SentryDsn;
                    options.SendDefaultPii = true;
                    options.StackTraceMode = StackTraceMode.Enhanced;
                    options.MaxBreadcrumbs = 100;
                    options.Environment = Consts.ReleaseType;
                    options.Release = Consts.ReleaseVersion;
                    options.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    options.MinimumEventLevel = LogEventLevel.Warning;
                    options.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    options.DefaultTags.Add("SourceName", Consts.SourceName);
                    options.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    options.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                    // Terminal and restaurant values are read from the host once, at startup, and
                    // stay fixed for the logger's lifetime.
                    AddIikoTags(options);
                }).WriteTo.IikoSink()
                .CreateLogger();

        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions options)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();

            options.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            options.DefaultTags.Add("TerminalName", terminal.Name);
            var restaurant = PluginContext.Operations.GetHostRestaurant();

            options.DefaultTags.Add("RestaurantName", restaurant.Name);
            options.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            try
            {
                // An InvalidComObjectException is ignored silently; any other exception is logged
                // and shutdown continues.
                SailPlayPlugin.Plugin.Stop();
            }
            catch (InvalidComObjectException)
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Disposes in reverse order of pushing. Pop runs before Dispose, so a throwing entry
            // is still removed and the loop always ends.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException)
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushed after the other steps, so messages logged during them are still sent.
            Log.CloseAndFlush();

            // Written to the host log, which stays usable after the Serilog logger is closed.
            PluginContext.Log.Info("Plugin stopped.");
        }

        #endregion

        #region Data

        private readonly Stack<IDisposable> subscriptions;

        #endregion
    }
}
