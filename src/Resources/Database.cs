/*
 * Holds the database trigger's label, title, short description, description fragments and icon.
 * The base sentence takes two values, and the database and table fragments begin with a comma. The
 * table fragment ends with the period, and each event fragment begins with a space. Formatting
 * "main", "srv1", then table "orders", then the insert line gives: Watches the main server srv1,
 * table orders. Fires on inserts.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Database
{
    /// <summary>
    /// The texts and icon of the database trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Database";
        public const string TriggerTitle = "Database Trigger";
        public const string TriggerDescription1 = "Starts the task when a database table changes.";
        public const string VectorDrawingBrush = "";
        public const string Database_Desc_f = "Watches the {0} server {1}";
        public const string Database_Desc_Database_f = ", database {0}";
        public const string Database_Desc_Table_f = ", table {0}.";
        public const string Database_Desc_Insert = " Fires on inserts.";
        public const string Database_Desc_Delete = " Fires on deletes.";
        public const string Database_Desc_Update = " Fires on updates.";
        public const string Database_Desc_Drop = " Fires when the table is dropped.";
        public const string Database_Desc_Alter = " Fires when the table is altered.";

        /// <summary>
        /// Each read calls Art.Blank, which builds a new Icon from the assembly's resource stream,
        /// so every access returns a separate object.
        /// </summary>
        public static Icon TriggerDatabase
        {
            get { return Art.Blank(); }
        }
    }
}
