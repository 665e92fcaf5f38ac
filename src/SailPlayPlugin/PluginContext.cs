using Resto.Front.Api;

namespace SailPlayPlugin
{
    /// <summary>
    ///     The host's services as the integration sees them.
    /// </summary>
    public static class PluginContext
    {
        #region Public methods

        /// <summary>
        /// Keeps the host's operations; the host sets them before it creates the plug-in.
        /// </summary>
        public static void Initialize()
        {
            Operations = Resto.Front.Api.PluginContext.Operations;
        }

        #endregion

        #region Data

        public static IOperationService Operations { get; private set; }

        #endregion
    }
}
