// Stand-in for PCLStorage: the app's local storage as real folders and files under the data
// folder the host gives (the GALNOLOR_DATA variable).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// PCLStorage also has GenerateUniqueName and FailIfExists.
    /// </summary>
    public enum CreationCollisionOption { OpenIfExists, ReplaceExisting }

    public interface IFile
    {
        string Name { get; }
        string Path { get; }
    }

    public interface IFolder
    {
        string Name { get; }
        Task<IList<IFolder>> GetFoldersAsync(CancellationToken cancellationToken = default);
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default);
        Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default);
        Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default);
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default);
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public static class FileExtensions
    {
        public static Task<string> ReadAllTextAsync(this IFile file)
        {
            return File.ReadAllTextAsync(file.Path);
        }

        public static Task WriteAllTextAsync(this IFile file, string contents)
        {
            return File.WriteAllTextAsync(file.Path, contents);
        }
    }

    public class FileSystem : IFileSystem
    {
        public static IFileSystem Current { get; } = new FileSystem();

        /// <summary>
        /// Without GALNOLOR_DATA the folder is GalnoLor under the user's profile; neither folder is
        /// created here, so listing it throws DirectoryNotFoundException until it exists.
        /// </summary>
        public IFolder LocalStorage => new Folder(Environment.GetEnvironmentVariable("GALNOLOR_DATA")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "GalnoLor"));

        class Folder : IFolder
        {
            readonly string path;
            public Folder(string path) { this.path = path; }

            public string Name => System.IO.Path.GetFileName(path);

            public Task<IList<IFolder>> GetFoldersAsync(CancellationToken cancellationToken = default)
            {
                IList<IFolder> folders = Directory.GetDirectories(path).OrderBy(f => f).Select(f => (IFolder)new Folder(f)).ToList();
                return Task.FromResult(folders);
            }

            public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default)
            {
                // The option is ignored and an existing folder is opened as it is; PCLStorage's
                // ReplaceExisting deletes that folder first.
                return Task.FromResult<IFolder>(new Folder(Directory.CreateDirectory(System.IO.Path.Combine(path, desiredName)).FullName));
            }

            public Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default)
            {
                var file = System.IO.Path.Combine(path, name);
                if (!File.Exists(file))
                    throw new FileNotFoundException("File not found: " + file, file);
                return Task.FromResult<IFile>(new FileItem(file));
            }

            public Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default)
            {
                IList<IFile> files = Directory.GetFiles(path).OrderBy(f => f).Select(f => (IFile)new FileItem(f)).ToList();
                return Task.FromResult(files);
            }

            public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default)
            {
                var file = System.IO.Path.Combine(path, desiredName);
                if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(file))
                    File.WriteAllText(file, "");
                return Task.FromResult<IFile>(new FileItem(file));
            }
        }

        class FileItem : IFile
        {
            public FileItem(string path) { Path = path; }
            public string Path { get; }
            public string Name => System.IO.Path.GetFileName(Path);
        }
    }
}
