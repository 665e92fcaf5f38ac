/*
 * Tests the plug-in's entry point by playing the terminal host: each test instance installs itself
 * in the static host context and records every log call as a "Level: message" line. Two tests
 * create and dispose the entry point, one with a failing restaurant lookup. The third checks how
 * each Serilog level lands on the terminal log.
 */
using System;
using System.Collections.Generic;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Common;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    /// <summary>
    ///     The plug-in as the host joins it. The host's context and Serilog's logger are static, so
    ///     the tests share one class and run one at a time.
    /// </summary>
    public class EntryPointTests : ILog, IOperationService
    {
        /// <summary>
        /// xUnit builds a fresh instance per test, so the list starts empty and the static context
        /// points at this test's host.
        /// </summary>
        public EntryPointTests()
        {
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        [Fact]
        public void StartAndStopReachTheTerminalLog()
        {
            // The terminal name comes from GetHostTerminal below.
            const string started = "Info: iiko-sailplay 0.13.19 (dev) started on terminal Till 1.";
            var plugin = new EntryPoint();
            Assert.Equal(new[] { started }, lines);

            plugin.Dispose();
            Assert.Equal(new[] { started, "Info: Integration stopped.", "Info: Plugin stopped." }, lines);
        }

        [Fact]
        public void FailedStartIsLoggedAndDisposeStillEnds()
        {
            // Makes GetHostRestaurant throw during start.
            restaurantFails = true;
            var plugin = new EntryPoint();
            Assert.Equal(new[] { "Error: No restaurant. (InvalidOperationException)" }, lines);

            plugin.Dispose();
            // Only the last line is checked after a failed start.
            Assert.Equal("Info: Plugin stopped.", lines[lines.Count - 1]);
        }

        [Fact]
        public void IikoSinkWritesFatalAsErrorAndLowerLevelsAsWarnings()
        {
            // Built directly, not through the plug-in.
            var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger();
            logger.Verbose("v");
            logger.Debug("d");
            logger.Information("i");
            logger.Warning("w");
            logger.Error(new TimeoutException(), "e1");
            logger.Error("e2");
            logger.Fatal(new TimeoutException(), "f");

            Assert.Equal(new[]
            {
                "Warn: v", "Warn: d", "Info: i", "Warn: w", "Error: e1 (TimeoutException)", "Error: e2", "Error: f (TimeoutException)"
            }, lines);
        }

        #region Host

        void ILog.Info(string message) => lines.Add("Info: " + message);
        void ILog.Warn(string message) => lines.Add("Warn: " + message);
        void ILog.Error(string message) => lines.Add("Error: " + message);
        /// <summary>
        /// Only the exception's type name is kept, so assertions do not depend on stack traces.
        /// </summary>
        void ILog.Error(string message, Exception exception) =>
            lines.Add($"Error: {message} ({exception.GetType().Name})");

        Terminal IOperationService.GetHostTerminal() => new Terminal { Id = Guid.NewGuid(), Name = "Till 1" };

        Restaurant IOperationService.GetHostRestaurant() => restaurantFails
            ? throw new InvalidOperationException("No restaurant.")
            : new Restaurant { Name = "Main hall", DepartmentCode = "D-01" };

        private readonly List<string> lines = new List<string>();
        private bool restaurantFails;

        #endregion
    }
}
