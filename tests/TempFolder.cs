/*
 * Gives each test its own empty folder under the system temp path and deletes it, with its
 * contents, on Dispose. The assembly attribute makes all tests run one at a time, because several
 * test classes change static state such as Language switches and Trace.Listeners.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh folder under the system temp folder, removed on Dispose.</summary>
    public sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// A GUID in compact N form makes the name unique, so repeated runs do not collide with
        /// leftover folders.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "xsc-" + Guid.NewGuid().ToString("N"));

        public TempFolder() { Directory.CreateDirectory(Path); }

        /// <summary>
        /// File only joins the name onto Path; it creates nothing, so callers write the file
        /// themselves.
        /// </summary>
        public string File(string name) { return System.IO.Path.Combine(Path, name); }

        public void Dispose()
        {
            // The existence check lets Dispose succeed even when the folder is already gone.
            if (Directory.Exists(Path)) Directory.Delete(Path, true);
        }
    }
}
