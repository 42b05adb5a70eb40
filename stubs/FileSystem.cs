// Stand-in for the controller's file system, DRAVEVIO.Robotics.Dcl.FileSystem, which cannot be had
// here. Controller paths are local paths; HOME and INTERNAL come from the process environment.
using System;
using System.IO;

namespace DRAVEVIO.Robotics.Dcl
{
    /// <summary>
    /// Access to the controller's files and environment variables.
    /// </summary>
    public class FileSystem : IDisposable
    {
        /// <summary>
        /// Returns the named variable of the process environment, or null when it is not set.
        /// </summary>
        public string GetEnvironmentVariable(string name)
        {
            return Environment.GetEnvironmentVariable(name);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Copies the controller file to the local path, overwriting it.
        /// </summary>
        public void GetFileUsingPath(string controllerPath, string localPath)
        {
            File.Copy(controllerPath, localPath, true);
        }

        /// <summary>
        /// Copies the local file to the controller path, overwriting it.
        /// </summary>
        public void SaveFile(string localPath, string controllerPath)
        {
            File.Copy(localPath, controllerPath, true);
        }

        public void RemoveFile(string path)
        {
            File.Delete(path);
        }

        public void Dispose()
        {
        }
    }
}
