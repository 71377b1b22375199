// Stand-in for the Windows shell browser (Microsoft.WindowsAPICodePack): shell objects are plain
// file-system paths here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// A file or folder, by its full path.
    /// </summary>
    public class ShellObject
    {
        /// <summary>
        /// The full path.
        /// </summary>
        public string ParsingName { get; private set; }

        /// <summary>
        /// The display name: the last part of the path, or the path itself at a root.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Always false: the file system stand-in knows no shell links.
        /// </summary>
        public bool IsLink
        {
            get { return false; }
        }

        public ShellProperties Properties { get; private set; }

        private ShellObject(string path)
        {
            ParsingName = path;
            string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            Name = string.IsNullOrEmpty(name) ? path : name;
            Properties = new ShellProperties();
        }

        /// <summary>
        /// The folder that holds this one; null at a root.
        /// </summary>
        public ShellObject Parent
        {
            get
            {
                DirectoryInfo parent = Directory.GetParent(ParsingName);
                return parent != null ? new ShellObject(parent.FullName) : null;
            }
        }

        /// <summary>
        /// The file or folder at the path; throws FileNotFoundException when there is none.
        /// </summary>
        public static ShellObject FromParsingName(string parsingName)
        {
            string path = Path.GetFullPath(parsingName);
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                throw new FileNotFoundException("No file or folder at the path.", parsingName);
            }
            if (path.Length > Path.GetPathRoot(path).Length)
            {
                path = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
            return new ShellObject(path);
        }
    }

    /// <summary>
    /// A read-only list of shell objects.
    /// </summary>
    public class ShellObjectCollection : IEnumerable<ShellObject>
    {
        private readonly List<ShellObject> items;

        public ShellObjectCollection(IEnumerable<ShellObject> items)
        {
            this.items = new List<ShellObject>(items);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator<ShellObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Known folders of the user.
    /// </summary>
    public static class KnownFolders
    {
        /// <summary>
        /// The user's documents folder.
        /// </summary>
        public static ShellObject Documents
        {
            get { return ShellObject.FromParsingName(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)); }
        }
    }

    /// <summary>
    /// The properties of a shell object.
    /// </summary>
    public class ShellProperties
    {
        public SystemProperties System { get; } = new SystemProperties();
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// The system property groups of a shell object.
    /// </summary>
    public class SystemProperties
    {
        /// <summary>
        /// Link properties; the target stays null, as the stand-in knows no links.
        /// </summary>
        public PropertySystemLink Link { get; } = new PropertySystemLink();
    }

    /// <summary>
    /// The properties of a shell link.
    /// </summary>
    public class PropertySystemLink
    {
        public ShellProperty<string> TargetParsingPath { get; } = new ShellProperty<string>();
    }

    /// <summary>
    /// One property value.
    /// </summary>
    public class ShellProperty<T>
    {
        public T Value { get; }
    }
}
