/*
 * Gives the file-system trigger its display text, icons and help topic, and turns a FileBinder
 * into a running description. Describe appends, in order, the watched folder, the access options,
 * each enabled file and folder event, count and size limits, include and exclude filters, and the
 * credential mode. Each optional part is skipped when its flag is off, its number is zero or less,
 * or its string is null or empty.
 */
using System.Linq;
using System.Text;
using AutoMate.Constructs.v11;
using AutoMate.Resources.Triggers.File;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    [Trigger("amfiletrigger",
        Construct = typeof(FileTriggerConstruct),
        Binder = typeof(FileBinder),
        LicenseId = "FC338960-A842-4950-A217-98BB95511E08")]
    public class FileTrigger : Trigger
    {
        public override string VectorDrawingBrush
        {
            get { return R.VectorDrawingBrush; }
        }

        public override string Label
        {
            get { return R.TriggerLabel; }
        }

        public override string Title
        {
            get { return R.TriggerTitle; }
        }

        public override string Description
        {
            get { return R.TriggerDescription1; }
        }

        public override System.Drawing.Icon TriggerIcon16
        {
            get { return R.TriggerFileSystem.GetSize16(); }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get { return R.TriggerFileSystem.GetSize24(); }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get { return R.TriggerFileSystem.GetSize32(); }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get { return R.TriggerFileSystem.GetSize48(); }
        }

        public override System.Drawing.Icon TriggerIcon64
        {
            get { return R.TriggerFileSystem.GetSize64(); }
        }

        public override HelpTopics HelpTopic
        {
            get
            {
                // Enterprise hosts get ART021, and any other suite gets CMS1004.
                if (Library.Suite == HostSuite.Enterprise)
                    return HelpTopics.ART021;
                return HelpTopics.CMS1004;
            }
        }

        protected override void Describe(IBinder binder, StringBuilder sb)
        {
            // The cast requires a FileBinder; any other binder type throws before the folder text
            // is written.
            var b = (FileBinder)binder;

            //Describe the file system object to be watched.
            if (b.SubFolders)
                sb.AppendFormat(R.AMCMFILETRIGGER_LONG_DESC_SUBFOLDERS_f, b.Folder);
            else
                sb.AppendFormat(R.AMCMFILETRIGGER_LONG_DESC_f, b.Folder);

            //Wait for access param
            if (b.WaitForAccess)
                sb.Append(R.AMCMFILETRIGGER_LONG_DESC_WAITFORACCESS);
            // This is appended independently of the wait-for-access text, so both notes can appear
            // together.
            if (b.IsIntegratedFileSystem)
                sb.Append(R.AMCMFILETRIGGER_LONG_DESC_INTEGRATEDFILESYSTEM);

            //To be notified of
            if (b.FileAdded)
                sb.Append(R.AMCMFILETRIGGER_ADDED);

            // File event flags are independent and keep this fixed order. For example, FileAdded
            // and FileModified both set give the added fragment, then the modified one.
            if (b.FileRemoved)
                sb.Append(R.AMCMFILETRIGGER_REMOVED);
            if (b.FileRenamed)
                sb.Append(R.AMCMFILETRIGGER_RENAMED);
            if (b.FileModified)
                sb.Append(R.AMCMFILETRIGGER_MODIFIED);

            // Folder events always follow all file events, whatever order the flags were set in.
            if (b.FolderAdded)
                sb.Append(R.AMCMFILETRIGGER_FOLDERADDED);
            if (b.FolderRemoved)
                sb.Append(R.AMCMFILETRIGGER_FOLDERREMOVED);
            if (b.FolderRenamed)
                sb.Append(R.AMCMFILETRIGGER_FOLDERRENAMED);
            if (b.FolderModified)
                sb.Append(R.AMCMFILETRIGGER_FOLDERMODIFIED);

            //File count
            if (b.FileCount > 0)
                sb.AppendFormat(R.AMCMFILETRIGGER_TOO_MANY_f, b.FileCount);

            //Folder Count
            if (b.FolderCount > 0)
                sb.AppendFormat(R.AMCMFILETRIGGER_TOO_MANY_FOLDER_f, b.FolderCount);

            //File size
            if (b.FileSize > 0)
                sb.AppendFormat(R.AMCMFILETRIGGER_FILE_SIZE_f, b.FileSize);
            // Counts and sizes use greater-than-zero as the switch, so 0 or a negative value
            // writes no limit text. For example, FileSize 0 with FolderSize 500 writes only the
            // folder size line.
            if (b.FolderSize > 0)
                sb.AppendFormat(R.AMCMFILETRIGGER_FOLDER_SIZE_f, b.FolderSize);

            //File filter
            if (!string.IsNullOrEmpty(b.Include))
                sb.AppendFormat(R.AMCMFILETRIGGER_INCLUDE_f, b.Include);
            // Include and exclude patterns are inserted as stored; null and empty both count as
            // absent.
            if (!string.IsNullOrEmpty(b.Exclude))
                sb.AppendFormat(R.AMCMFILETRIGGER_EXCLUDE_f, b.Exclude);

            //User credentials for the file
            if (b.UserMode == FileUserMode.AgentDefault)
            {
                // Default-user mode adds a fixed note without any user name.
                sb.Append(R.AMCMFILETRIGGER_DEFAULTUSER);
            }
            else if (b.UserMode == FileUserMode.Specified)
            {
                // Specified mode with an empty user name appends nothing, and so does any UserMode
                // other than the two handled. The domain is shown only alongside a user name; for
                // example, a Username with an empty Domain uses the username-only format.
                if (!string.IsNullOrEmpty(b.Username))
                {
                    if (!string.IsNullOrEmpty(b.Domain))
                        sb.AppendFormat(R.FILETRIGGER_FILEUSER_USERNAMEDOMAIN_TAG_f, b.Username, b.Domain);
                    else
                        sb.AppendFormat(R.FILETRIGGER_FILEUSER_USERNAME_TAG_f, b.Username);
                }
            }
        }
    }
}
