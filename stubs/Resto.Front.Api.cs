// Stand-in for the cash-terminal host's plugin API, with only what this plug-in calls. The host
// program is not rebuilt: it (or example/, playing it) sets Log and Operations before it creates
// the plug-in.
using System;
using Resto.Front.Api.Data.Common;

namespace Resto.Front.Api
{
    /// <summary>
    ///     A plug-in: the host creates it on load and disposes it on unload.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    ///     The terminal's own log.
    /// </summary>
    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    /// <summary>
    ///     What the host tells of where it runs.
    /// </summary>
    public interface IOperationService
    {
        Terminal GetHostTerminal();
        Restaurant GetHostRestaurant();
    }

    /// <summary>
    ///     The host's services, set by the host before it creates the plug-in.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }
        public static IOperationService Operations { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    ///     The licence module the host checks before it loads the plug-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Data.Common
{
    public sealed class Terminal
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public sealed class Restaurant
    {
        public string Name { get; set; }
        public string DepartmentCode { get; set; }
    }
}
