using System.IO;

namespace com.honeywell.usp.Fog.CommonLibrary.Utility
{
    public static class FileHelper
    {
        /// <summary>
        /// Deletes the file if it is there.
        /// </summary>
        public static void RemoveFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Copies the files of the log folder, and its sub-folders when asked, into the destination,
        /// creating it.
        /// </summary>
        public static void GatewayLogCopy(string sourcePath, string destinationPath, bool copySubDirectories)
        {
            var source = new DirectoryInfo(sourcePath);
            Directory.CreateDirectory(destinationPath);
            foreach (var file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(destinationPath, file.Name), true);
            }
            if (copySubDirectories)
            {
                foreach (var directory in source.GetDirectories())
                {
                    GatewayLogCopy(directory.FullName, Path.Combine(destinationPath, directory.Name), true);
                }
            }
        }
    }
}
