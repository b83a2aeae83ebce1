using AutoMate.Constructs.v11;
using AutoMate.Triggers;

namespace AutoMate.Triggers.Stock.Binders
{
    /// <summary>Database Binder</summary>
    public class DatabaseBinder : AutoMate.Triggers.GenericBinder
    {
        #region Property Keys
        /// <summary>
        /// These keys are the AML names; renaming one breaks reading triggers saved earlier.
        /// </summary>
        private const string PDatabaseType = "TYPE";
        private const string PServer = "SERVER";
        private const string PUseWindowsAuthentication = "WINDOWSAUTH";
        private const string PUsername = "USERNAME";
        private const string PPassword = "PASSWORD";
        private const string PDatabase = "DATABASE";
        private const string PNotificationPort = "NOTIFICATIONPORT";
        private const string PTable = "TABLE";
        private const string PInsert = "INSERT";
        private const string PDelete = "DELETE";
        private const string PUpdate = "UPDATE";
        private const string PDrop = "DROP";
        private const string PAlter = "ALTER";
        #endregion

        /// <summary>
        /// The default port of -1 is shared by Load and Save, so Save omits the key exactly when
        /// Load would restore the same value.
        /// </summary>
        private const int DNotificationPort = -1;

        /// <summary>Gets or sets the type of database.</summary>
        /// <value>The type of database.</value>
        /// <remarks>Persisted in AML with the key TYPE.</remarks>
        public DatabaseType DatabaseType { get { return GetValue<DatabaseType>(nameof(DatabaseType)); } set { SetValue(nameof(DatabaseType), value); } }
        /// <summary>Gets or sets the database server.</summary>
        /// <value>The database server.</value>
        /// <remarks>Persisted in AML with the key SERVER.</remarks>
        public string Server { get { return GetString(nameof(Server)); } set { SetValue(nameof(Server), value); } }
        /// <summary>Gets or sets a value indicating whether Windows authentication should be used when connecting to the database.</summary>
        /// <value>True if use windows authentication, false if not.</value>
        /// <remarks>Only used when DatabaseType is SQL. Persisted in AML with the key WINDOWSAUTH.</remarks>
        public bool UseWindowsAuthentication { get { return GetBoolean(nameof(UseWindowsAuthentication)); } set { SetValue(nameof(UseWindowsAuthentication), value); } }
        /// <summary>Gets or sets the database username.</summary>
        /// <value>The database username.</value>
        /// <remarks>Persisted in AML with the key USERNAME.</remarks>
        public string Username { get { return GetString(nameof(Username)); } set { SetValue(nameof(Username), value); } }
        /// <summary>Gets or sets the database password.</summary>
        /// <value>The database password.</value>
        /// <remarks>Persisted in AML with the key PASSWORD.</remarks>
        public string Password { get { return GetString(nameof(Password)); } set { SetValue(nameof(Password), value); } }
        /// <summary>Gets or sets the database in which the table exists.</summary>
        /// <value>The name of the database.</value>
        /// <remarks>Only used when DatabaseType is SQL. Persisted in AML with the key DATABASE.</remarks>
        public string Database { get { return GetString(nameof(Database)); } set { SetValue(nameof(Database), value); } }
        /// <summary>Gets or sets the notification port.</summary>
        /// <value>The notification port.</value>
        /// <remarks>Only used when DatabaseType is Oracle. Defaults to -1. Persisted in AML with the key NOTIFICATIONPORT.</remarks>
        public int NotificationPort { get { return GetInteger(nameof(NotificationPort)); } set { SetValue(nameof(NotificationPort), value); } }
        /// <summary>Gets or sets the table.</summary>
        /// <value>The table.</value>
        /// <remarks>Persisted in AML with the key TABLE.</remarks>
        public string Table { get { return GetString(nameof(Table)); } set { SetValue(nameof(Table), value); } }
        /// <summary>Gets or sets a value indicating whether to trigger on inserts.</summary>
        /// <value>True if trigger on insert, false if not.</value>
        /// <remarks>Persisted in AML with the key INSERT.</remarks>
        public bool Insert { get { return GetBoolean(nameof(Insert)); } set { SetValue(nameof(Insert), value); } }
        /// <summary>Gets or sets a value indicating whether to trigger on deletes.</summary>
        /// <value>True if trigger on delete, false if not.</value>
        /// <remarks>Persisted in AML with the key DELETE.</remarks>
        public bool Delete { get { return GetBoolean(nameof(Delete)); } set { SetValue(nameof(Delete), value); } }
        /// <summary>Gets or sets a value indicating whether to trigger on updates.</summary>
        /// <value>True if trigger on update, false if not.</value>
        /// <remarks>Persisted in AML with the key UPDATE.</remarks>
        public bool Update { get { return GetBoolean(nameof(Update)); } set { SetValue(nameof(Update), value); } }
        /// <summary>Gets or sets a value indicating whether to trigger on drops.</summary>
        /// <value>True if trigger on drop, false if not.</value>
        /// <remarks>Persisted in AML with the key DROP.</remarks>
        public bool Drop { get { return GetBoolean(nameof(Drop)); } set { SetValue(nameof(Drop), value); } }
        /// <summary>Gets or sets a value indicating whether to trigger on alters.</summary>
        /// <value>True if trigger on alter, false if not.</value>
        /// <remarks>Persisted in AML with the key ALTER.</remarks>
        public bool Alter { get { return GetBoolean(nameof(Alter)); } set { SetValue(nameof(Alter), value); } }

        /// <summary>Gets a value indicating whether to monitor the <see cref="Table"/> for changes.</summary>
        /// <value>True if monitor is true.</value>
        /// <remarks>Does not persist in AML.</remarks>
        public bool Monitor { get { return Insert || Delete || Update || Drop || Alter; } }

        /// <summary>Loads the specified construct.</summary>
        /// <param name="construct">The construct.</param>
        public override void Load(TriggerConstruct construct)
        {
            // The base load runs before the cast and field copies, matching the order used in
            // Save.
            base.Load(construct);
            // The cast throws if the construct is not a DatabaseTriggerConstruct.
            DatabaseTriggerConstruct c = (DatabaseTriggerConstruct)construct;

            this.DatabaseType = c.DatabaseType;
            this.Server = c.Server;
            this.UseWindowsAuthentication = c.UseWindowsAuthentication;
            this.Username = c.Username;
            // The construct holds the password encrypted; empty or null is kept as is rather than
            // decrypted.
            string s = c.Password;
            if (!string.IsNullOrEmpty(s))
            {
                s = Decrypt(s);
            }
            this.Password = s;
            this.Database = c.Database;
            this.NotificationPort = c.NotificationPort;
            this.Table = c.Table;
            this.Insert = c.Insert;
            this.Delete = c.Delete;
            this.Update = c.Update;
            this.Drop = c.Drop;
            this.Alter = c.Alter;
        }

        /// <summary>Saves the specified construct.</summary>
        /// <param name="construct">The construct.</param>
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);
            DatabaseTriggerConstruct c = (DatabaseTriggerConstruct)construct;

            c.DatabaseType = this.DatabaseType;
            c.Server = this.Server;
            c.UseWindowsAuthentication = this.UseWindowsAuthentication;
            c.Username = this.Username;
            // The password is encrypted before it reaches the construct; empty or null is stored
            // unencrypted, mirroring Load.
            string s = this.Password;
            if (!string.IsNullOrEmpty(s))
            {
                s = Encrypt(s);
            }
            c.Password = s;
            c.Database = this.Database;
            c.NotificationPort = this.NotificationPort;
            c.Table = this.Table;
            c.Insert = this.Insert;
            c.Delete = this.Delete;
            c.Update = this.Update;
            c.Drop = this.Drop;
            c.Alter = this.Alter;
        }

        /// <summary>Loads the specified AutoMate Language Reader.</summary>
        /// <param name="aml">The AutoMate Language Reader.</param>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);
            // DatabaseType defaults to SQL, matching the default that Save omits, so an untyped
            // trigger reloads as SQL.
            DatabaseType = aml.GetEnumDefault<DatabaseType>(PDatabaseType, Stock.DatabaseType.SQL);
            Server = aml.GetStringDefault(PServer, string.Empty);
            UseWindowsAuthentication = aml.GetBooleanDefault(PUseWindowsAuthentication, false);
            Username = aml.GetStringDefault(PUsername, string.Empty);
            string s = aml.GetStringDefault(PPassword, string.Empty);
            if (!string.IsNullOrEmpty(s))
            {
                s = Decrypt(s);
            }
            Password = s;
            Database = aml.GetStringDefault(PDatabase, string.Empty);
            // A missing port loads as -1, which Save treats as the default and does not write.
            NotificationPort = aml.GetIntegerDefault(PNotificationPort, DNotificationPort);
            Table = aml.GetStringDefault(PTable, string.Empty);
            // Insert is the only operation that defaults to true, so a trigger with no operation
            // keys watches inserts and Monitor is true.
            Insert = aml.GetBooleanDefault(PInsert, true);
            Delete = aml.GetBooleanDefault(PDelete, false);
            Update = aml.GetBooleanDefault(PUpdate, false);
            Drop = aml.GetBooleanDefault(PDrop, false);
            Alter = aml.GetBooleanDefault(PAlter, false);
        }

        /// <summary>Saves to the specified AutoMate Language Writer.</summary>
        /// <param name="aml">The AutoMate Language Writer.</param>
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);
            // The type key is written only when it differs from SQL.
            aml.SetEnumDefault(PDatabaseType, DatabaseType, Stock.DatabaseType.SQL);
            aml.SetString(PServer, Server);
            // Username and password are written for every database type, including SQL with
            // Windows authentication.
            aml.SetString(PUsername, Username);
            string s = Password;
            if (!string.IsNullOrEmpty(s))
            {
                s = Encrypt(s);
            }
            aml.SetString(PPassword, s);
            // Windows authentication and the database name are written only for SQL, and the port
            // only for Oracle; values for the other type are dropped and reload as defaults.
            if (DatabaseType == Stock.DatabaseType.SQL)
            {
                // Windows authentication is written only when true, since false is its load
                // default.
                if (UseWindowsAuthentication) aml.SetBoolean(PUseWindowsAuthentication, UseWindowsAuthentication);
                aml.SetString(PDatabase, Database);
            }
            else if (DatabaseType == Stock.DatabaseType.Oracle)
            {
                aml.SetIntegerDefault(PNotificationPort, NotificationPort, DNotificationPort);
            }

            aml.SetString(PTable, Table);
            // Insert is written only when false and the other operations only when true, each
            // matching its load default.
            aml.SetBooleanDefault(PInsert, Insert, true);
            if (Delete) aml.SetBoolean(PDelete, Delete);
            if (Update) aml.SetBoolean(PUpdate, Update);
            if (Drop) aml.SetBoolean(PDrop, Drop);
            if (Alter) aml.SetBoolean(PAlter, Alter);
        }
    }
}
