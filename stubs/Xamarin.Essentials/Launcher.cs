// Stand-in for the phone's Xamarin.Essentials Launcher: there is no browser or app to hand the
// address to, so it is written to standard output as "open <address>".
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("open " + uri);
            return Task.CompletedTask;
        }
    }
}
