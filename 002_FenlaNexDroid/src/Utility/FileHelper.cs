namespace FenlaNex.Droid
{
    /// <summary>
    /// Where the app saves the PDF documents it downloads.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// A file of the given name in the public Downloads folder, the folder the user manual is
        /// saved to. An existing file of that name is overwritten by the caller.
        /// </summary>
        public static Java.IO.File GetPdfPath(string fileName)
        {
            string path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            return new Java.IO.File(path, fileName);
        }
    }
}
