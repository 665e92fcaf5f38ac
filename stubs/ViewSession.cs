// Stand-in for the library that hosts a plug-in's windows on the terminal. This plug-in opens no
// window, so starting and ending the session have nothing to do.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
