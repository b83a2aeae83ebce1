/*
 * Gives the database trigger its display text, icons and help topic, and turns a DatabaseBinder's
 * settings into readable text. Describe appends to the caller's StringBuilder in a fixed order:
 * connection, database for SQL only, table, then one fragment for each enabled change kind.
 */
using System.Linq;
using System.Text;
using AutoMate.Constructs.v11;
using AutoMate.Resources.Triggers.Database;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    [Trigger("amdatabasetrigger",
        Construct = typeof(DatabaseTriggerConstruct),
        Binder = typeof(DatabaseBinder),
        LicenseId = "677D72A7-A052-41D4-831E-1FB83F62A041")]
    public class DatabaseTrigger : Trigger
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
            // Each size runs the same R.TriggerDatabase icon through IconHelper, so every read of
            // these properties builds a new Icon.
            get { return R.TriggerDatabase.GetSize16(); }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get { return R.TriggerDatabase.GetSize24(); }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get { return R.TriggerDatabase.GetSize32(); }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get { return R.TriggerDatabase.GetSize48(); }
        }

        public override System.Drawing.Icon TriggerIcon64
        {
            get { return R.TriggerDatabase.GetSize64(); }
        }

        public override HelpTopics HelpTopic
        {
            get
            {
                // Enterprise hosts get ART018, and every other suite value falls through to
                // CMS1002.
                if (Library.Suite == HostSuite.Enterprise)
                    return HelpTopics.ART018;
                return HelpTopics.CMS1002;
            }
        }

        protected override void Describe(IBinder binder, StringBuilder sb)
        {
            // This is a direct cast, so a binder of any other type throws InvalidCastException
            // before anything is appended.
            var b = (DatabaseBinder)binder;

            //Describe the database
            sb.AppendFormat(R.Database_Desc_f, b.DatabaseType, b.Server);
            // Only SQL connections name a database; the other types go straight from server to
            // table.
            if (b.DatabaseType == DatabaseType.SQL)
                sb.AppendFormat(R.Database_Desc_Database_f, b.Database);
            sb.AppendFormat(R.Database_Desc_Table_f, b.Table);

            //To be notified of
            if (b.Insert)
                sb.Append(R.Database_Desc_Insert);
            // The flags are independent, so any mix is appended in the order Insert, Delete,
            // Update, Drop, Alter. For example, Insert and Drop give the insert fragment and then
            // the drop fragment, and with no flag set the text ends after the table.
            if (b.Delete)
                sb.Append(R.Database_Desc_Delete);
            if (b.Update)
                sb.Append(R.Database_Desc_Update);
            if (b.Drop)
                sb.Append(R.Database_Desc_Drop);
            if (b.Alter)
                sb.Append(R.Database_Desc_Alter);
        }
    }
}
