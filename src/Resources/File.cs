/*
 * Holds the file system trigger's texts and icon. A description is built from one of two base
 * sentences, which differ only in whether subfolders are covered and each end with a period.
 * Fragments for waiting, file system, events, counts, sizes, patterns and account follow, each
 * beginning with a space so they read when appended. For example, folder "C:\in" with subfolders,
 * plus the added event, reads: Watches the folder C:\in and its subfolders. Fires when a file is
 * added.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.File
{
    /// <summary>
    /// The texts and icon of the file trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "File System";
        public const string TriggerTitle = "File System Trigger";
        public const string TriggerDescription1 = "Starts the task when files or folders change.";
        public const string VectorDrawingBrush = "";
        public const string AMCMFILETRIGGER_LONG_DESC_f = "Watches the folder {0}.";
        public const string AMCMFILETRIGGER_LONG_DESC_SUBFOLDERS_f = "Watches the folder {0} and its subfolders.";
        public const string AMCMFILETRIGGER_LONG_DESC_WAITFORACCESS = " Waits until the file can be opened.";
        public const string AMCMFILETRIGGER_LONG_DESC_INTEGRATEDFILESYSTEM = " Uses the integrated file system.";
        public const string AMCMFILETRIGGER_ADDED = " Fires when a file is added.";
        public const string AMCMFILETRIGGER_REMOVED = " Fires when a file is removed.";
        public const string AMCMFILETRIGGER_RENAMED = " Fires when a file is renamed.";
        public const string AMCMFILETRIGGER_MODIFIED = " Fires when a file is modified.";
        public const string AMCMFILETRIGGER_FOLDERADDED = " Fires when a folder is added.";
        public const string AMCMFILETRIGGER_FOLDERREMOVED = " Fires when a folder is removed.";
        public const string AMCMFILETRIGGER_FOLDERRENAMED = " Fires when a folder is renamed.";
        public const string AMCMFILETRIGGER_FOLDERMODIFIED = " Fires when a folder is modified.";
        /// <summary>
        /// The count and size fragments each take one value and insert {0} as given, so any unit,
        /// such as "10 MB", must already be part of the argument.
        /// </summary>
        public const string AMCMFILETRIGGER_TOO_MANY_f = " Fires when the folder holds more than {0} files.";
        public const string AMCMFILETRIGGER_TOO_MANY_FOLDER_f = " Fires when the folder holds more than {0} folders.";
        public const string AMCMFILETRIGGER_FILE_SIZE_f = " Fires when a file grows past a size of {0}.";
        public const string AMCMFILETRIGGER_FOLDER_SIZE_f = " Fires when the folder grows past a size of {0}.";
        /// <summary>
        /// The include and exclude fragments each take a single pattern string, for example
        /// "*.csv".
        /// </summary>
        public const string AMCMFILETRIGGER_INCLUDE_f = " Includes files matching {0}.";
        public const string AMCMFILETRIGGER_EXCLUDE_f = " Excludes files matching {0}.";
        /// <summary>
        /// There are three account fragments: the default user, a user with a domain ({0} user, {1}
        /// domain), or a user alone.
        /// </summary>
        public const string AMCMFILETRIGGER_DEFAULTUSER = " Watches as the default user.";
        public const string FILETRIGGER_FILEUSER_USERNAMEDOMAIN_TAG_f = " Watches as user {0} of domain {1}.";
        public const string FILETRIGGER_FILEUSER_USERNAME_TAG_f = " Watches as user {0}.";

        /// <summary>
        /// Each read calls Art.Blank and so returns a new Icon.
        /// </summary>
        public static Icon TriggerFileSystem
        {
            get { return Art.Blank(); }
        }
    }
}
