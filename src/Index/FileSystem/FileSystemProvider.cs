using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace TALVITOR.LuceneDesktop.Index.FileSystem
{
    /// <summary>
    /// Every file below a folder, one a call of Next: a file whose name matches the text pattern with
    /// its text, any other by its name, date and size; a path that matches the skip pattern is left out.
    /// </summary>
    public class FileSystemProvider : Provider
    {
        readonly Regex textFile;
        readonly Regex skipFile;
        readonly Stack<string> folders = new Stack<string>();
        readonly Queue<string> files = new Queue<string>();

        public FileSystemProvider(string folder, string textFileRegEx, string skipFileRegEx)
        {
            if (!Directory.Exists(folder))
                throw new DirectoryNotFoundException("Folder to index not found: " + folder);
            textFile = ToRegex(textFileRegEx);
            skipFile = ToRegex(skipFileRegEx);
            folders.Push(folder);
        }

        /// <summary>The most characters of a file's text that are indexed.</summary>
        public int MaxParseLength { get; set; } = 1024 * 1024;

        public override string Type
        {
            get { return "Files"; }
        }

        public override bool Next()
        {
            while (files.Count == 0)
            {
                if (folders.Count == 0)
                    return false;
                string folder = folders.Pop();
                try
                {
                    foreach (string subfolder in Directory.GetDirectories(folder))
                        folders.Push(subfolder);
                    foreach (string file in Directory.GetFiles(folder))
                        files.Enqueue(file);
                }
                catch (UnauthorizedAccessException)
                {
                    // A folder that may not be read is passed over, as the user cannot open its files either.
                }
            }
            // The file leaves the queue only once it is handled, so that an interrupted run takes it again.
            string path = files.Peek();
            if (skipFile == null || !skipFile.IsMatch(path))
            {
                FileInfo info = new FileInfo(path);
                AddIfChanged(path, info.LastWriteTime, () => new DocumentItem
                {
                    Path = path,
                    Title = info.Name,
                    LastWriteTime = info.LastWriteTime,
                    Length = info.Length,
                    Text = textFile != null && textFile.IsMatch(info.Name) ? ReadText(info) : null
                });
            }
            files.Dequeue();
            return true;
        }

        string ReadText(FileInfo info)
        {
            using (StreamReader reader = new StreamReader(info.FullName, true))
            {
                char[] buffer = new char[Math.Min(MaxParseLength, info.Length)];
                return new string(buffer, 0, reader.ReadBlock(buffer, 0, buffer.Length));
            }
        }

        static Regex ToRegex(string pattern)
        {
            return String.IsNullOrEmpty(pattern) ? null : new Regex(pattern, RegexOptions.IgnoreCase);
        }
    }
}
