/*
 * Reads the whole file into memory and returns all its bytes as one base64 string.
 */
using System;
using System.IO;

namespace Common.Functions
{
    public static class FileFunctions
    {
        /// <summary>
        /// zawartość pliku w base64
        /// </summary>
        public static string GetBase64Doc(FileInfo file)
        {
            return Convert.ToBase64String(File.ReadAllBytes(file.FullName));
        }
    }
}
