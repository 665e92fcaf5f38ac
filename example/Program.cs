using System;
using Plugin;
using Resto.Front.Api;
using Resto.Front.Api.Data.Common;

namespace Example
{
    /// <summary>
    ///     Plays the host after it has checked the plug-in's licence module: sets the host's context,
    ///     loads the plug-in, and unloads it on Enter. Arguments: terminal name, restaurant name,
    ///     department code.
    /// </summary>
    internal sealed class Program : ILog, IOperationService
    {
        private static void Main(string[] args)
        {
            var host = new Program(args);
            PluginContext.Log = host;
            PluginContext.Operations = host;

            var plugin = new EntryPoint();
            Console.ReadLine();
            plugin.Dispose();
        }

        private Program(string[] args)
        {
            terminal = new Terminal { Id = Guid.NewGuid(), Name = args[0] };
            restaurant = new Restaurant { Name = args[1], DepartmentCode = args[2] };
        }

        #region Host

        public void Info(string message) => Console.WriteLine("INFO  " + message);
        public void Warn(string message) => Console.WriteLine("WARN  " + message);
        public void Error(string message) => Console.WriteLine("ERROR " + message);
        public void Error(string message, Exception exception) => Console.WriteLine($"ERROR {message}\n{exception}");
        public Terminal GetHostTerminal() => terminal;
        public Restaurant GetHostRestaurant() => restaurant;

        private readonly Terminal terminal;
        private readonly Restaurant restaurant;

        #endregion
    }
}
