/*
 * Holds compile-time constants: the license module id used by the entry point attribute, the log
 * endpoints, and the project, source and release values attached to log events as properties and
 * tags.
 */
namespace Plugin
{
    /// <summary>Контейнер констант.</summary>
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://PUBLIC_KEY@sentry.example/PROJECT_ID";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.13.19";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "SailPlayPlugin";
    }
}
