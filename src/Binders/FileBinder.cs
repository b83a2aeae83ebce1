using System;
using System.Text;
using System.IO;
using AutoMate.Constructs.v11;

namespace AutoMate.Triggers.Stock.Binders
{
    /// <summary>
    /// Binds a <see cref="FileTriggerConstruct"/> to a user control.
    /// </summary>
    public class FileBinder : GenericBinder 
    {
        #region Private AML Data

        /// <summary>
        /// These strings are the key names in stored settings. Renaming one means settings saved
        /// under the old key are no longer read and fall back to their defaults.
        /// </summary>
        private const string PFolder = "FOLDER";
        private const string PSubFolders = "SUBFOLDERS";
        private const string PWaitForAccess = "WAITFORACCESS";
        private const string PIsIntegratedFileSystem = "ISINTEGRATEDFILESYSTEM";
        private const string PAdded = "ADDED";
        private const string PRemoved = "REMOVED";
        private const string PModified = "MODIFIED";
        private const string PRenamed = "RENAMED";
        private const string PFolderAdded = "FOLDERADDED";
        private const string PFolderRemoved = "FOLDERREMOVED";
        private const string PFolderRenamed = "FOLDERRENAMED";
        private const string PFolderModified = "FOLDERMODIFIED";
        private const string PFileCount = "FILECOUNT";
        private const string PFolderCount = "FOLDERCOUNT";
        private const string PFileSize = "FILESIZE";
        private const string PFolderSize = "FOLDERSIZE";
        private const string PInclude = "INCLUDE";
        private const string PExclude = "EXCLUDE";
        private const string PUserType = "USERTYPE";
        private const string PUsername = "USERNAME";
        private const string PPassword = "PASSWORD";
        private const string PDomain = "DOMAIN";
        private const string PPollingInterval = "POLLINGINTERVAL";
        #endregion

        #region Public Properties

        /// <summary>
        /// <para>
        /// Gets or sets value representing the full path to the
        /// folder that is being monitored.
        /// </para>
        /// </summary>
        public string Folder
        {
            // Each property stores its value in the base class under a string key. The key must
            // stay the same in the getter and the setter, or the two will read and write different
            // entries.
            get { return this.GetString("Folder"); }
            set { SetValue("Folder", value); }
        }

        /// <summary>
        /// <para>
        /// gets or sets value representing how deep the monitoring
        /// should check for file changes
        /// </para>
        /// </summary>
        public bool SubFolders
        {
            // Absent from the stream, this loads as false. Save writes it only when true, so false
            // is never stored.
            get { return this.GetBoolean("SubFolders"); }
            set { SetValue("SubFolders", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value indicating whether or not the file should 
        /// be accessible for it to trigger the monitoring.
        /// </para>
        /// </summary>
        public bool WaitForAccess
        {
            get { return this.GetBoolean("WaitForAccess"); }
            set { SetValue("WaitForAccess", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to
        /// monitor if a file was added.
        /// </para>
        /// </summary>
        public bool FileAdded
        {
            // This is the only change flag that defaults to true. Load reads it with a default of
            // true, and Save writes it with a default of true, so the two defaults must be changed
            // together.
            get { return this.GetBoolean("FileAdded"); }
            set { SetValue("FileAdded", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to 
        /// monitor if a file was removed.
        /// </para>
        /// </summary>
        public bool FileRemoved
        {
            get { return this.GetBoolean("FileRemoved"); }
            set { SetValue("FileRemoved", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to
        /// monitor if a file was modified.
        /// </para>
        /// </summary>
        public bool FileModified
        {
            get { return this.GetBoolean("FileModified"); }
            set { SetValue("FileModified", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to 
        /// monitor if a file was renamed.
        /// </para>
        /// </summary>
        public bool FileRenamed
        {
            get { return this.GetBoolean("FileRenamed"); }
            set { SetValue("FileRenamed", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to 
        /// monitor if a sub folder was added.
        /// </para>
        /// </summary>
        public bool FolderAdded
        {
            get { return this.GetBoolean("FolderAdded"); }
            set { SetValue("FolderAdded", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to 
        /// monitor if a sub folder was removed.
        /// </para>
        /// </summary>
        public bool FolderRemoved
        {
            get { return this.GetBoolean("FolderRemoved"); }
            set { SetValue("FolderRemoved", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to 
        /// monitor if a sub folder was renamed.
        /// </para>
        /// </summary>
        public bool FolderRenamed
        {
            get { return this.GetBoolean("FolderRenamed"); }
            set { SetValue("FolderRenamed", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing whether or not to 
        /// monitor if a sub folder was modified.
        /// </para>
        /// </summary>
        public bool FolderModified
        {
            get { return this.GetBoolean("FolderModified"); }
            set { SetValue("FolderModified", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the condition when the 
        /// specified number of files in the specified folder is triggered.
        /// </para>
        /// </summary>
        public int FileCount
        {
            // A value of -1 means the count condition is not set. Save skips any value below 0,
            // and Load returns -1 when the key is missing.
            get { return this.GetInteger("FileCount"); }
            set { SetValue("FileCount", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the condition when the  
        /// specified number of sub folders in the specified folder is triggered.
        /// </para>
        /// </summary>
        public int FolderCount
        {
            get { return this.GetInteger("FolderCount"); }
            set { SetValue("FolderCount", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the condition when the  
        /// specified file size is reached for the specified folder 
        /// is triggered.
        /// </para>
        /// </summary>
        public int FileSize
        {
            get { return this.GetInteger("FileSize"); }
            set { SetValue("FileSize", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the condition when the  
        /// specified folder size is reached for the specified folder, 
        /// including the sub folders, is triggered.
        /// </para>
        /// </summary>
        public int FolderSize
        {
            get { return this.GetInteger("FolderSize"); }
            set { SetValue("FolderSize", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value specifying file types to include.
        /// i.e. To only include text files: "*.txt".
        /// </para>
        /// <remarks>
        /// i.e. To include Microsoft Word files and text files: "*.txt|*.doc".
        /// i.e. To include any file: "*.*".
        /// i.e To include file starting with prefix xyz: "xyz*.*".
        /// i.e To include file ending with extension xyz: "*.xyz".
        /// i.e To include file starting with prefix abcd and ending 
        /// with xyz extension: "abc*.xyz".
        /// </remarks>
        /// </summary>
        public string Include
        {
            // This holds one or more patterns separated by '|'. An empty string is never written
            // to the stream, and a missing key loads as empty.
            get { return this.GetString("Include"); }
            set { SetValue("Include", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value specifying file types to exclude.
        /// i.e. To exclude just the text files: "*.txt".
        /// </para>
        /// <remarks>
        /// i.e. To exclude Microsoft Word files and text files: "*.txt|*.doc".
        /// i.e. To exclude deleted files and text files: "*.txt|Deleted File*".
        /// i.e To exclude file starting with prefix xyz: "xyz*.*".
        /// i.e To exclude file ending with extension xyz: "*.xyz".
        /// i.e To exclude file starting with prefix abcd and ending 
        /// with xyz extension: "abc*.xyz".
        /// </remarks>
        /// </summary>
        public string Exclude
        {
            get { return this.GetString("Exclude"); }
            set { SetValue("Exclude", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value specifying polling interval.
        /// </para>
        /// <remarks>
        /// i.e. Monitor for changes every 5 minutes.
        /// </remarks>
        /// </summary>
        public int PollingInterval
        {
            // On the stream this defaults to 10. A value of 10 is left out on Save and comes back
            // as 10 on Load.
            get { return this.GetInteger("PollingInterval"); }
            set { SetValue("PollingInterval", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the user type.
        /// </para>
        /// </summary>
        public FileUserMode UserMode
        {
            // Load falls back to NoUser when the key is missing. Save omits only Undefined, so
            // NoUser is written explicitly.
            get { return this.GetValue<FileUserMode>("UserMode"); }
            set { SetValue("UserMode", value); }
        }


        /// <summary>
        /// <para>
        /// Gets or sets value representing the domain.
        /// </para>
        /// </summary>
        public string Domain
        {
            get { return this.GetString("Domain"); }
            set { SetValue("Domain", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the username.
        /// </para>
        /// </summary>
        public string Username
        {
            get { return this.GetString("Username"); }
            set { SetValue("Username", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the password.
        /// </para>
        /// </summary>
        public string Password
        {
            // In memory this is always plain text. It is encrypted only as it is copied out to the
            // construct or the stream.
            get { return this.GetString("Password"); }
            set { SetValue("Password", value); }
        }

        /// <summary>
        /// <para>
        /// Gets or sets value representing the integrated file system support.
        /// </para>
        /// </summary>
        public bool IsIntegratedFileSystem
        {
            get { return this.GetBoolean("IsIntegratedFileSystem"); }
            set { SetValue("IsIntegratedFileSystem", value); }
        }
        #endregion

        /// <summary>
        /// <para>
        /// Invoked when this loads data from a TriggerConstruct,
        /// therefore data from the server.
        /// </para>
        /// </summary>
        /// <param name="construct">construct from the server</param>
        public override void Load(TriggerConstruct construct)
        {
            // The base values are loaded first, before the cast below. A construct of another type
            // throws an InvalidCastException at the cast.
            base.Load(construct);

            // The cast throws if the construct is not a FileTriggerConstruct.
            FileTriggerConstruct fs = (FileTriggerConstruct)construct;

            this.Folder = fs.Folder;
            this.SubFolders = fs.SubFolders;
            this.WaitForAccess = fs.WaitForAccess;
            this.PollingInterval = fs.PollingInterval;
            this.IsIntegratedFileSystem = fs.IsIntegratedFileSystem;

            this.FileAdded = fs.FileAdded;
            this.FileRemoved = fs.FileRemoved;
            this.FileModified = fs.FileModified;
            this.FileRenamed = fs.FileRenamed;

            this.FolderAdded = fs.FolderAdded;
            this.FolderRemoved = fs.FolderRemoved;
            this.FolderRenamed = fs.FolderRenamed;
            this.FolderModified = fs.FolderModified;

            this.FileCount = fs.FileCount;
            this.FolderCount = fs.FolderCount;
            this.FileSize = fs.FileSize;
            this.FolderSize = fs.FolderSize;

            this.Domain = fs.Domain;
            this.Username = fs.UserName;

            // A null or empty password is passed through unchanged, so Decrypt only ever sees
            // non-empty text.
            string password = fs.Password;
            if (!String.IsNullOrEmpty(password))
            {
                password = Decrypt(password);
            }
            this.Password = password;

            this.Include = fs.Include;
            this.Exclude = fs.Exclude;
            this.UserMode = fs.UserMode;
        }

        /// <summary>
        /// <para>
        /// Invoked when this saves data to the TriggerConstruct,
        /// therefore to the server.
        /// </para>
        /// </summary>
        /// <param name="construct">construct to the server</param>
        public override void Save(TriggerConstruct construct)
        {
            // The base values are saved first, and then the file-specific ones are written over
            // the same construct.
            base.Save (construct);

            FileTriggerConstruct fs = (FileTriggerConstruct)construct;

            fs.Folder = this.Folder;
            fs.SubFolders = this.SubFolders;
            fs.WaitForAccess = this.WaitForAccess;
            fs.PollingInterval = this.PollingInterval;
            fs.IsIntegratedFileSystem = this.IsIntegratedFileSystem;

            fs.FileAdded = this.FileAdded;
            fs.FileRemoved = this.FileRemoved;
            fs.FileModified = this.FileModified;
            fs.FileRenamed = this.FileRenamed;

            fs.FolderAdded = this.FolderAdded;
            fs.FolderRemoved = this.FolderRemoved;
            fs.FolderRenamed = this.FolderRenamed;
            fs.FolderModified = this.FolderModified;

            fs.FileCount = this.FileCount;
            fs.FolderCount = this.FolderCount;
            fs.FileSize = this.FileSize;
            fs.FolderSize = this.FolderSize;

            fs.Domain = this.Domain;
            fs.UserName = this.Username;

            // Encryption is symmetric with Decrypt in Load. Empty passwords stay empty rather than
            // becoming encrypted empty strings.
            string password = this.Password;
            if (!String.IsNullOrEmpty(password))
            {
                password = Encrypt(password);
            }
            fs.Password = password;

            fs.Include = this.Include;
            fs.Exclude = this.Exclude;
            fs.UserMode = this.UserMode;
        }

        /// <summary>
        /// <para>
        /// Invoked when this loads data from
        /// the file stream.
        /// </para>
        /// </summary>
        /// <param name="aml">reader for the stream</param>
        public override void Load(IAmlReader aml)
        {
            base.Load (aml);

            // Every key has a default, so a stream written by Save, which omits false, -1 and
            // default values, loads back the same settings.
            this.Folder = aml.GetStringDefault(PFolder, String.Empty);
            this.SubFolders = aml.GetBooleanDefault(PSubFolders, false);
            this.WaitForAccess = aml.GetBooleanDefault(PWaitForAccess, false);
            this.IsIntegratedFileSystem = aml.GetBooleanDefault(PIsIntegratedFileSystem,
                false);

            // This default of true must match the default of true used for the same key in Save.
            this.FileAdded = aml.GetBooleanDefault(PAdded, true);
            this.FileRemoved = aml.GetBooleanDefault(PRemoved, false);
            this.FileModified = aml.GetBooleanDefault(PModified, false);
            this.FileRenamed = aml.GetBooleanDefault(PRenamed, false);

            this.FolderAdded = aml.GetBooleanDefault(PFolderAdded, false);
            this.FolderRemoved = aml.GetBooleanDefault(PFolderRemoved, false);
            this.FolderRenamed = aml.GetBooleanDefault(PFolderRenamed, false);
            this.FolderModified = aml.GetBooleanDefault(PFolderModified, false); 

            // -1 is the "not set" marker for all four size and count conditions.
            this.FileCount = aml.GetIntegerDefault(PFileCount, -1);
            this.FolderCount = aml.GetIntegerDefault(PFolderCount, -1);
            this.FileSize = aml.GetIntegerDefault(PFileSize, -1);
            this.FolderSize = aml.GetIntegerDefault(PFolderSize, -1);

            this.Include = aml.GetStringDefault(PInclude, String.Empty);
            this.Exclude = aml.GetStringDefault(PExclude, String.Empty);

            // A missing user type loads as NoUser, whatever the in-memory default is.
            this.UserMode = aml.GetEnumDefault<FileUserMode>(PUserType, FileUserMode.NoUser);
            
            this.Username = aml.GetStringDefault(PUsername, String.Empty);
            // The password is stored encrypted. An empty string means none was saved, and
            // decryption is skipped.
            string password = aml.GetStringDefault(PPassword, String.Empty);
            if (!String.IsNullOrEmpty(password))
            {
                password = Decrypt(password);
            }
            this.Password = password;
            this.Domain = aml.GetStringDefault(PDomain, String.Empty);
            // This default of 10 must match the default passed to SetIntegerDefault in Save.
            this.PollingInterval = aml.GetIntegerDefault(PPollingInterval, 10);
        }

        /// <summary>
        /// <para>
        /// Invoked when this writes data to the file stream.
        /// </para>
        /// </summary>
        /// <param name="aml">writer for the stream</param>
        public override void Save(IAmlWriter aml)
        {
            base.Save (aml);

            // The folder is always written, even when empty. Every other entry is conditional.
            aml.SetString(PFolder, Folder, false);
            // False flags are omitted. Load restores them through its default of false.
            if (SubFolders)
                aml.SetBoolean(PSubFolders, SubFolders);
            if (WaitForAccess)
                aml.SetBoolean(PWaitForAccess, WaitForAccess);
            if (IsIntegratedFileSystem)
                aml.SetBoolean(PIsIntegratedFileSystem, IsIntegratedFileSystem);

            // This is written only when it differs from true, because true is what Load assumes
            // when the key is missing.
            aml.SetBooleanDefault(PAdded, FileAdded, true);
            if (FileRemoved) aml.SetBoolean(PRemoved, FileRemoved);
            if (FileModified) aml.SetBoolean(PModified, FileModified);
            if (FileRenamed) aml.SetBoolean(PRenamed, FileRenamed);

            if (FolderAdded) aml.SetBoolean(PFolderAdded, FolderAdded);
            if (FolderRemoved) aml.SetBoolean(PFolderRemoved, FolderRemoved);
            if (FolderRenamed) aml.SetBoolean(PFolderRenamed, FolderRenamed);
            if (FolderModified) aml.SetBoolean(PFolderModified, FolderModified);
            
            // A negative count means no condition, so the key is left out and Load returns -1.
            if (FileCount > -1)
                aml.SetIntegerDefault(PFileCount, FileCount, -1);
            if (FolderCount > -1)
                aml.SetIntegerDefault(PFolderCount, FolderCount, -1);
            if (FileSize > -1)
                aml.SetIntegerDefault(PFileSize, FileSize, -1);
            if (FolderSize > -1)
                aml.SetIntegerDefault(PFolderSize, FolderSize, -1);

            // Undefined is never written. Any other mode, including NoUser, is stored.
            if (UserMode != FileUserMode.Undefined)
                aml.SetEnumDefault(PUserType, UserMode, FileUserMode.Undefined);

            if (!String.IsNullOrEmpty(Include))
                aml.SetString(PInclude, Include, false);
            if (!String.IsNullOrEmpty(Exclude))
                aml.SetString(PExclude, Exclude, false);

            // Credentials are written only for the Specified mode. In other modes the username,
            // password and domain load as empty strings.
            if (UserMode == FileUserMode.Specified)
            {
                 aml.SetString(PUsername, Username, false);

                 string password = Password;
                 if (!String.IsNullOrEmpty(password))
                 {
                     password = Encrypt(password);
                 }
                 // The password is written encrypted. An empty password is written as an empty
                 // string.
                 aml.SetString(PPassword, password, false);
                 aml.SetString(PDomain, Domain, false);
            }

            // Like the other integer keys, this relies on SetIntegerDefault leaving out a value
            // equal to the default of 10.
            aml.SetIntegerDefault(PPollingInterval, this.PollingInterval, 10);
        }
    }
}
