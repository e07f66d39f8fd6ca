using System;
using Android.App;
using Android.Runtime;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The app's process start. Before any screen runs it points the shared library at the local
    /// database file and the PDF folder, both in the app's own files folder; every local-database
    /// call fails until the database path is set.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        //fields
        private const string DatabaseFileName = "Fenlanex.db3";

        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Sets SharedAppDataConfig.LocalDatabasePath, which opens the shared connection at once, and
        /// SharedAppDataConfig.PDFPath.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            string personalFolder = Application.Context.FilesDir.AbsolutePath;
            SharedAppDataConfig.LocalDatabasePath = System.IO.Path.Combine(personalFolder, DatabaseFileName);
            SharedAppDataConfig.PDFPath = personalFolder;
        }
    }
}
