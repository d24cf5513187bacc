// Stand-in for the SharePoint Online client library, which is not served here: the
// Microsoft.SharePoint.Client members that MellaVia.Utils.SharePoint calls, and only those.
// The site URL (a file:// URL) names a local folder, and each document library is a folder inside
// it. Sign-in is not rebuilt: the credentials are kept and never checked. As in the client
// library, the calls queue their work and ExecuteQuery runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;

namespace Microsoft.SharePoint.Client
{
    public class SharePointOnlineCredentials : ICredentials
    {
        private readonly NetworkCredential credential;

        public SharePointOnlineCredentials(string username, SecureString password)
        {
            credential = new NetworkCredential(username, password);
        }

        public NetworkCredential GetCredential(Uri uri, string authType) { return credential; }
    }

    public class ClientContext : IDisposable
    {
        private readonly List<Action> pending = new List<Action>();

        public ClientContext(string webFullUrl) { Web = new Web(this, new Uri(webFullUrl).LocalPath); }

        public ICredentials Credentials { get; set; }
        public int RequestTimeout { get; set; }
        public Web Web { get; }

        public void Load<T>(T clientObject) where T : ClientObject { pending.Add(clientObject.Retrieve); }

        internal void Enqueue(Action action) { pending.Add(action); }

        public void ExecuteQuery()
        {
            List<Action> actions = pending.ToList();
            pending.Clear();
            actions.ForEach(a => a());
        }

        public void Dispose() { }
    }

    /// <summary>
    /// An object of the site, kept in the folder or file at Path.
    /// </summary>
    public abstract class ClientObject
    {
        protected ClientObject(ClientContext context, string path) { Context = context; Path = path; }

        internal ClientContext Context { get; }
        internal string Path { get; }

        internal virtual void Retrieve() { }
    }

    public class Web : ClientObject
    {
        internal Web(ClientContext context, string path) : base(context, path) { }

        public ListCollection Lists { get { return new ListCollection(Context, Path); } }
    }

    public class ListCollection : ClientObject
    {
        internal ListCollection(ClientContext context, string path) : base(context, path) { }

        public List GetByTitle(string title) { return new List(Context, System.IO.Path.Combine(Path, title)); }
    }

    public class List : ClientObject
    {
        internal List(ClientContext context, string path) : base(context, path) { }

        public Folder RootFolder { get { return new Folder(Context, Path); } }
    }

    public class Folder : ClientObject
    {
        private FileCollection files;

        internal Folder(ClientContext context, string path) : base(context, path) { }

        public FolderCollection Folders { get { return new FolderCollection(Context, Path); } }
        public FileCollection Files { get { return files ?? (files = new FileCollection(Context, Path)); } }

        /// <summary>
        /// A folder has no properties of its own to send.
        /// </summary>
        public void Update() { }
    }

    public class FolderCollection : ClientObject
    {
        internal FolderCollection(ClientContext context, string path) : base(context, path) { }

        /// <summary>
        /// Makes the folder, with those on its path, inside the library. A library that the site
        /// does not hold fails the query, as on the server.
        /// </summary>
        public Folder Add(string url)
        {
            Folder folder = new Folder(Context, System.IO.Path.Combine(Path, url));
            Context.Enqueue(() =>
            {
                if (!Directory.Exists(Path)) throw new DirectoryNotFoundException("List does not exist at site: " + Path);
                Directory.CreateDirectory(folder.Path);
            });
            return folder;
        }
    }

    public class FileCollection : ClientObject, IEnumerable<File>
    {
        private List<File> files = new List<File>();

        internal FileCollection(ClientContext context, string path) : base(context, path) { }

        internal override void Retrieve()
        {
            files = Directory.GetFiles(Path).Select(p => new File(Context, p)).ToList();
        }

        /// <summary>
        /// Writes the content under the name given; a file of that name already there fails.
        /// </summary>
        public File Add(FileCreationInformation parameters)
        {
            File file = new File(Context, System.IO.Path.Combine(Path, parameters.Url));
            Context.Enqueue(() =>
            {
                using (FileStream stream = new FileStream(file.Path, FileMode.CreateNew))
                {
                    parameters.ContentStream.CopyTo(stream);
                }
            });
            return file;
        }

        public IEnumerator<File> GetEnumerator() { return files.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class File : ClientObject
    {
        internal File(ClientContext context, string path) : base(context, path) { }

        public string Name { get { return System.IO.Path.GetFileName(Path); } }

        public void DeleteObject() { Context.Enqueue(() => System.IO.File.Delete(Path)); }
    }

    public class FileCreationInformation
    {
        public Stream ContentStream { get; set; }
        public string Url { get; set; }
    }
}
