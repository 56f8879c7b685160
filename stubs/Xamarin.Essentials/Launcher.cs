// Stand-in for Xamarin.Essentials Launcher: there is no other app to open, so each address is
// printed and kept in Opened for the host and the tests to read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static readonly List<Uri> Opened = new List<Uri>();

        public static Task OpenAsync(Uri uri)
        {
            lock (Opened)
                Opened.Add(uri);
            Console.WriteLine("[launcher] " + uri);
            return Task.CompletedTask;
        }
    }
}
