using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock;
using AutoMate.Accessibility.Bindings;

namespace AutoMate.Triggers.Stock.Binders
{
	/// <summary>
	/// WindowBinder houses the window trigger construct defining what a window looks like including title, class, handle and contained objects.
	/// </summary>
    public class WindowBinder : GenericBinder
    {
        #region Constants
        /// <summary>
        /// These are the AML keys read and written by the IAmlReader/IAmlWriter overloads. They are
        /// separate from the string keys used for the binder's own property storage below.
        /// </summary>
        private const string PAction        = "ACTION";
        private const string PTriggerOnce   = "TRIGGERONCE";
        private const string PHoldFocus     = "HOLDFOCUS";
        private const string PChildWindow   = "CHILDWINDOW";
        private const string PDelay         = "DELAY";
        private const string PContainsObjects = "CONTAINSOBJECT";
        private const string PWindowTitle   = "WINDOWTITLE";
        private const string PWindowClass   = "WINDOWCLASS";
        private const string PWindowHandle  = "WINDOWHANDLE";
        private const string PObjectPropertySets = "OBJECTPROPERTYSETS";

        // Default values
        private const WindowState DAction      = WindowState.Open;
        /// <summary>
        /// Each default is both the fallback when a key is read and the default passed when it is
        /// written. A title or class of "*" means no filter, because Load infers the filter flags
        /// by comparing against "*".
        /// </summary>
        private const bool        DTriggerOnce = false;
        private const bool        DHoldFocus   = true;
        private const bool        DChildWindow = false;
        private const int         DDelay       = 1000;
        private const bool        DContainsObjects = false;
        private const string      DWindowTitle = "*";
        private const string      DWindowClass = "*";
        private const int         DWindowHandle = 0;
        #endregion

        #region Constants (Obsolete)
        protected const string PObsoletePropertyID      = "ID";
        protected const string PObsoletePropertyName    = "Name";
        protected const string PObsoletePropertyType    = "Type";
        protected const string PObsoletePropertyValue   = "Value";
        protected const string PObsoletePropertyClass   = "Class";
        protected const string PObsoletePropertyXPos    = "X";
        protected const string PObsoletePropertyYPos    = "Y";
        protected const string PObsoleteObjectType      = "OBJECTTYPE";
        protected const string PObsoleteObjectName      = "OBJECTNAME";
        protected const string PObsoleteObjectValue     = "OBJECTVALUE";
        protected const string PObsoleteObjectClass     = "OBJECTCLASS";
        protected const string PObsoleteObjectX         = "OBJECTXPOS";
        protected const string PObsoleteObjectY         = "OBJECTYPOS";
        protected const string PObsoleteCheckObjectType = "CHECKOBJECTTYPE";
        protected const string PObsoleteCheckObjectName = "CHECKOBJECTNAME";
        protected const string PObsoleteCheckObjectValue = "CHECKOBJECTVALUE";
        protected const string PObsoleteCheckObjectClass = "CHECKOBJECTCLASS";
        protected const string PObsoleteCheckObjectPosition = "CHECKOBJECTPOSITION";
        #endregion

        #region Constructor
	    /// <summary>
	    /// Instantiates the default UIA window and control bindings.
	    /// </summary>
        public WindowBinder()
        {
	        // Instantiate bindings
            WindowBinding   = new WindowPropertySetBinding();
	        // The Load methods clear and refill this same collection rather than assigning a new
	        // one.
	        ObjectBindings  = new ObservableCollection<ObjectPropertySetBinding>();
        }
        #endregion

        #region Manage Trigger Properties

        /// <summary>
        /// Like the other properties here, this is kept in the base binder's keyed storage under
        /// its own name string.
        /// </summary>
        public bool MustContainObjects
        {
            get { return GetBoolean("MustContainObjects"); }
            set { SetValue("MustContainObjects", value); }
        }

        /// <summary>
        /// OnlyWhenOpened and OnlyWhenClosed both load from the single TriggerOnce flag. On save,
        /// only the one matching WindowState is written back.
        /// </summary>
        public bool OnlyWhenOpened
        {
            get { return GetBoolean("OnlyWhenOpened"); }
            set { SetValue("OnlyWhenOpened", value); }
        }

        /// <summary>
        /// Persisted only when WindowState is Focused.
        /// </summary>
        public bool HoldFocus
        {
            get { return GetBoolean("HoldFocus"); }
            set { SetValue("HoldFocus", value); }
        }

        public bool OnlyWhenClosed
        {
            get { return GetBoolean("OnlyWhenClosed"); }
            set { SetValue("OnlyWhenClosed", value); }
        }

        public WindowState WindowState
        {
            get { return GetValue<WindowState>("WindowState"); }
            set { SetValue("WindowState", value); }
        }

        /// <summary>
        /// Persisted only when WindowState is Focused or NotFocused.
        /// </summary>
        public bool IsChildWindow
        {
            get { return GetBoolean("IsChildWindow"); }
            set { SetValue("IsChildWindow", value); }
        }

        /// <summary>
        /// Persisted as whole milliseconds. Save casts TotalMilliseconds to int, which truncates,
        /// so 1500.7 ms is saved as 1500.
        /// </summary>
        public TimeSpan TriggerDelay
        {
            get { return GetValue<TimeSpan>("TriggerDelay"); }
            set { SetValue("TriggerDelay", value); }
        }
        #endregion

        #region Bindings

        /// <summary>
        /// Gets or sets the window's property set.
        /// </summary>
        public WindowPropertySetBinding WindowBinding
        {
            get { return GetValue<WindowPropertySetBinding>("WindowBinding"); }
            private set { SetValue("WindowBinding", value); }
        }

        /// <summary>
        /// Gets or sets the object's property sets.
        /// </summary>
        public ObservableCollection<ObjectPropertySetBinding> ObjectBindings
        {
            get { return GetValue<ObservableCollection<ObjectPropertySetBinding>>("ObjectBindings"); }
            private set { SetValue("ObjectBindings", value); }
        }
        #endregion

        #region Load / Save
        /// <summary>
        /// The cast below throws InvalidCastException for any construct that is not a
        /// WindowTriggerConstruct. ConvertHTMLToEsc changes the passed construct in place before
        /// its fields are read. Save reverses it with ConvertEscToHTML.
        /// </summary>
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);

            WindowTriggerConstruct wtc = (WindowTriggerConstruct) construct;

            wtc.ConvertHTMLToEsc();

            WindowState = wtc.Action;
            OnlyWhenOpened = wtc.TriggerOnce;
            OnlyWhenClosed = wtc.TriggerOnce;
            HoldFocus = wtc.HoldFocus;

            // for 24+ the Check flags matter; 
            // for 23 window handle is set; Title, Class and X,Y are set (0); CheckX are false
            WindowBinding.IsFilteredByWindowTitle = wtc.CheckTitle;
            WindowBinding.IsFilteredByWindowClass = wtc.CheckClass;
	        WindowBinding.IsFilteredByWindowHandle = wtc.CheckHandle;

            WindowBinding.WindowTitle = wtc.Title;
            WindowBinding.WindowClass = wtc.Class;
            // Appending an empty string turns the int handle into text, so 0 becomes "0".
            WindowBinding.WindowHandle = wtc.Handle + string.Empty;

            // When none of the check flags are set, the flags are inferred from the values. For
            // example, Title "Notepad", Class "*" and Handle 0 give a title filter only.
            if (!WindowBinding.IsFilteredByWindowTitle
                && !WindowBinding.IsFilteredByWindowClass
                && !WindowBinding.IsFilteredByWindowHandle)
            {
                // for 23 era files that were saved w/checks (or unchecked) - just use what is there; 
                WindowBinding.IsFilteredByWindowTitle = !string.Equals(WindowBinding.WindowTitle, "*");
                WindowBinding.IsFilteredByWindowClass = !string.Equals(WindowBinding.WindowClass, "*");
                WindowBinding.IsFilteredByWindowHandle = wtc.Handle != 0;
            }

            IsChildWindow = wtc.ChildWindow;
	        MustContainObjects = wtc.ContainsControls;
	        ObjectBindings.Clear();

	        // Each WindowControl becomes one property set with seven properties in the fixed order
	        // ID, Name, Value, Class, X, Y, Type. ID is always enabled, and X and Y share the
	        // single CheckPosition flag.
	        foreach ( WindowControl wcs in wtc.WindowControl )
	        {
		        ObjectPropertySetBinding t = new ObjectPropertySetBinding();

		        // Build default properties list
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyID,    wcs.ID,    true ) );
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyName,  wcs.Name,  wcs.CheckName ) );
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyValue, wcs.Value, wcs.CheckValue ) );
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyClass, wcs.Class, wcs.CheckClass ) );
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyXPos,  wcs.Xpos,  wcs.CheckPosition ) );
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyYPos,  wcs.Ypos,  wcs.CheckPosition ) );
		        t.ObjectProperties.Add( new ObjectPropertyBinding( PObsoletePropertyType,  wcs.Type,  wcs.CheckType ) );

				ObjectBindings.Add( t );
	        }

	        TriggerDelay = TimeSpan.FromMilliseconds( wtc.Delay );
        }

        /// <summary>
        /// Mirrors Load(TriggerConstruct). Construct fields that are not assigned here, such as
        /// ChildWindow outside the focus states, keep whatever value they already had.
        /// </summary>
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);

            WindowTriggerConstruct wtc = (WindowTriggerConstruct)construct;

			wtc.Action = WindowState;

            // Only one of TriggerOnce or HoldFocus is written, chosen by WindowState. For
            // NotFocused, neither is touched.
            if (WindowState == WindowState.Open)
                wtc.TriggerOnce = OnlyWhenOpened;
            else if (WindowState == WindowState.Closed)
                wtc.TriggerOnce = OnlyWhenClosed;
            else if (WindowState == WindowState.Focused)
                wtc.HoldFocus = HoldFocus;

            int handle = 0;
	        if ( WindowBinding.IsFilteredByWindowHandle )
			{
		        // The handle is parsed only when filtering by handle. A failed parse leaves 0, so
		        // "abc" saves as handle 0.
		        int.TryParse( WindowBinding.WindowHandle, out handle );
	        }

            wtc.CheckTitle = WindowBinding.IsFilteredByWindowTitle;
            // An unfiltered title is stored as "*" whatever text the binding holds. That keeps
            // Load's value-based inference consistent.
            wtc.Title = wtc.CheckTitle ? WindowBinding.WindowTitle : "*";
	        wtc.CheckClass = WindowBinding.IsFilteredByWindowClass;
	        wtc.Class = wtc.CheckClass ? WindowBinding.WindowClass : "*";
	        wtc.CheckHandle = WindowBinding.IsFilteredByWindowHandle;
	        wtc.Handle = wtc.CheckHandle ? handle : 0;

	        if (WindowState == WindowState.Focused || WindowState == WindowState.NotFocused)
	        {
		        wtc.ChildWindow = IsChildWindow;
	        }

	        wtc.ContainsControls = MustContainObjects;
	        // The control list is always emptied. If MustContainObjects is false, the construct
	        // ends up with no controls even though ObjectBindings may still hold sets.
	        wtc.WindowControl.Clear();

	        if ( MustContainObjects )
	        {
		        foreach ( ObjectPropertySetBinding objectBinding in this.ObjectBindings )
		        {
			        // Property sets with filtering turned off are dropped entirely, so they do not
			        // come back on the next Load.
			        if ( !objectBinding.IsFilteringEnabled )
			        {
				        continue;
			        }

			        WindowControl wc = new WindowControl();

			        foreach ( ObjectPropertyBinding propertyBinding in objectBinding.ObjectProperties )
			        {
				        // A disabled property is skipped, so its field keeps the WindowControl
				        // default and its check flag is left unset.
				        if ( !propertyBinding.IsEnabled )
				        {
					        continue;
				        }

				        // A C# string switch matches case-sensitively, and names that match no
				        // case are ignored. ID sets no check flag. Enabling either X or Y turns on
				        // CheckPosition.
				        switch ( propertyBinding.Name )
				        {
							case PObsoletePropertyID:
								wc.ID = propertyBinding.Value;
				                break;

							case PObsoletePropertyName:
								wc.Name = propertyBinding.Value;
				                wc.CheckName = true;
				                break;

							case PObsoletePropertyValue:
								wc.Value = propertyBinding.Value;
				                wc.CheckValue = true;
				                break;

							case PObsoletePropertyClass:
								wc.Class = propertyBinding.Value;
				                wc.CheckClass = true;
				                break;

							case PObsoletePropertyXPos:
								wc.Xpos = propertyBinding.Value;
				                wc.CheckPosition = true;
				                break;

							case PObsoletePropertyYPos:
								wc.Ypos = propertyBinding.Value;
				                wc.CheckPosition = true;
				                break;

							case PObsoletePropertyType:
								wc.Type = propertyBinding.Value;
				                wc.CheckType = true;
				                break;
				        }
			        }

			        wtc.WindowControl.Add( wc );
		        }
	        }

	        wtc.Delay = (int) TriggerDelay.TotalMilliseconds;

            // Runs last so that every text field written above goes through the reverse of Load's
            // ConvertHTMLToEsc.
            wtc.ConvertEscToHTML();
        }
        #endregion

        #region Serialization

	    // Detect whether we're using the AML format with "check" lists, or whether it uses key/value lists.
	    protected bool UsingObsoleteObjectNotation( IAmlReader aml )
	    {
		    // Returns true when any of the eleven legacy keys is present. In that case Load uses
		    // the parallel-list parser and ignores OBJECTPROPERTYSETS.
		    return aml.Has( WindowBinder.PObsoleteCheckObjectType ) ||
		           aml.Has( WindowBinder.PObsoleteCheckObjectName ) ||
		           aml.Has( WindowBinder.PObsoleteCheckObjectValue ) ||
		           aml.Has( WindowBinder.PObsoleteCheckObjectClass ) ||
		           aml.Has( WindowBinder.PObsoleteCheckObjectPosition ) ||

		           aml.Has( WindowBinder.PObsoleteObjectType ) ||
		           aml.Has( WindowBinder.PObsoleteObjectName ) ||
		           aml.Has( WindowBinder.PObsoleteObjectClass ) ||
		           aml.Has( WindowBinder.PObsoleteObjectValue ) ||
		           aml.Has( WindowBinder.PObsoleteObjectX ) ||
		           aml.Has( WindowBinder.PObsoleteObjectY );
	    }

	    /// <summary>
	    /// Splits on single commas, treating ",," as a literal comma. For example, "a,,b,c" becomes
	    /// "a\0b,c", then ["a\0b","c"], then ["a,b","c"]. A null input gives an empty sequence,
	    /// while "" gives one empty entry.
	    /// </summary>
	    protected static IEnumerable<string> SplitDelimited( string csv )
	    {
		    if ( csv == null )
			    return new string[0];

		    //// First escape double comma's with the NULL character
		    csv = csv.Replace( ",,", "\0" );

		    return csv.Split( ',' ).Select( s => s.Replace( "\0", "," ) );
	    }

	    /// <summary>
	    /// Doubles the delimiter inside each entry, drops entries that end up empty, and joins the
	    /// rest with one delimiter. With ';', ["a;b","","c"] becomes "a;;b;c". Because empty
	    /// entries are dropped, the entry count can shrink on a round trip.
	    /// </summary>
	    protected static string EscapeList( IEnumerable<string> unescapedList, char delimiter )
	    {
		    string delimAsString = delimiter.ToString();
		    string escapedDelim = delimAsString + delimAsString;

		    var escapedList =
			    unescapedList
				    // escape with two commas, so there's no ambiguity with "" mapping to "," rather than two empty entries
				    .Select( s => s.Replace( delimAsString, escapedDelim ) )
				    // filter completely empty lines, they make the properties all wonky once they are deserialized,
				    // moreover there is no way to know they originall existed as genuine whitespace without development intervention
				    .Where( s => !String.IsNullOrEmpty( s ) );

		    return String.Join( delimAsString, escapedList );
	    }

	    /// <summary>
	    /// Inverse of EscapeList: "a;;b;c" with ';' gives ["a;b","c"]. The input must not be null,
	    /// and the only caller checks for that first.
	    /// </summary>
	    protected static IEnumerable<string> UnescapeList( string escapedList, char delimiter )
	    {
		    // save delimiters
		    string delimAsString = delimiter.ToString();
		    string escapedDelim = delimAsString + delimAsString;

		    // First escape delimiters with the NULL character
		    string withEscapedDelimiters = escapedList.Replace( escapedDelim, "\0" );

		    return withEscapedDelimiters.Split( delimiter ).Select( s => s.Replace( "\0", delimAsString ) );
	    }

		/// <summary>
		/// Builds the outer level: each set becomes its inner comma list, and the sets are joined
		/// by ';' with any ';' doubled. Two sets {Name=OK enabled, Type disabled} and {ID=5} become
		/// "Name=OK,Type=;ID=5".
		/// </summary>
		protected static string ConvertPropertySetBindingsToString( IEnumerable<ObjectPropertySetBinding> list )
	    {
		    return
			    EscapeList( from opsb in list select ConvertPropertyBindingsToString( opsb.ObjectProperties ), ';' );
		}

	    protected static IEnumerable<ObjectPropertySetBinding> ConvertStringToPropertySetBindings( string csvAp )
	    {
		    // Null or whitespace input yields no sets.
		    if ( string.IsNullOrWhiteSpace( csvAp ) )
			    return new ObjectPropertySetBinding[0];

		    var list = UnescapeList( csvAp, ';' );

				var collectList = new List<ObjectPropertySetBinding>();
					foreach (string setText in list)
					{
						// Each ';' piece becomes one set, even a piece with no valid pairs. Last()
						// is the set added just above.
						collectList.Add(new ObjectPropertySetBinding());

						foreach (var property in ConvertStringToPropertyBindings(setText))
							collectList.Last().ObjectProperties.Add(property);
					}
					return collectList;
	    }

	    /// <summary>
	    /// Builds the inner level: each property becomes name=value, with commas in both doubled,
	    /// and the pairs are joined by single commas. A disabled property is written with an empty
	    /// value. On reading, an empty value marks a property disabled, so an enabled property with
	    /// an empty value also reloads as disabled. Name "Name" with value "a,b" enabled gives
	    /// "Name=a,,b".
	    /// </summary>
	    protected static string ConvertPropertyBindingsToString( IEnumerable<ObjectPropertyBinding> list )
	    {
		    var conv =
			    from ap in list 
				    // property with no value gets empty string
				    let val = ap.IsEnabled ? ap.Value : null
				    // replace every ',' with ',,' so the deserialized can 'tokenize' by finding lone ','s
				    // name and (value, possibly empty) separated by '='
				    select ap.Name.Replace( ",", ",," ) + 
					       "=" + (val ?? string.Empty).Replace( ",", ",," );

		    return String.Join( ",", conv.Where( o => (o != null) ) );
	    }

	    /// <summary>
	    /// like its neighbor
	    /// </summary>
	    /// <param name="csvAp">comma-delimited, but with embedded equal signs</param>
	    /// <returns>object property bindings - enabled if there's a value present</returns>
	    protected static IEnumerable<ObjectPropertyBinding> ConvertStringToPropertyBindings( string csvAp )
	    {
		    if ( string.IsNullOrWhiteSpace( csvAp ) )
			    return new ObjectPropertyBinding[0];

		    // comma-delimited, but with comma's embedded names and values
		    // name=value name2=value name3=value
		    // e.g. name=,,,,==,name==value or value=,,name=value comma-comma escape
		    //// First escape double comma's with the NULL character
		    string escapedCommaList = csvAp.Replace( ",,", "\0" );

		    return
			    from s in escapedCommaList.Split( ',' )
				    // unescape the commas
				    let t = s.Replace( "\0", "," )

				    // split each name=value pair by the first '='
				    let pair = t.Split( new char[] { '=' }, 2 )

				    // last order of defense, don't return them
				    where (pair.Length == 2)

				    select new ObjectPropertyBinding( pair[0], pair[1], ! string.IsNullOrEmpty( pair[1] ) );
	    }
	    
	    
	    
		/// <summary>
        /// Deserializes the binder
        /// </summary>
        /// <param name="aml"></param>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // Any key missing from the AML falls back to its D* default, so an empty file gives an
            // Open trigger with a 1000 ms delay.
            this.WindowState = aml.GetEnumDefault(PAction, DAction);
            OnlyWhenOpened = aml.GetBooleanDefault(PTriggerOnce, DTriggerOnce);
            // Both flags come from the one TRIGGERONCE key, matching Load(TriggerConstruct).
            OnlyWhenClosed = aml.GetBooleanDefault(PTriggerOnce, DTriggerOnce);
            HoldFocus = aml.GetBooleanDefault(PHoldFocus, DHoldFocus);

            TriggerDelay = TimeSpan.FromMilliseconds(aml.GetIntegerDefault(PDelay, DDelay));

            int handle = aml.GetIntegerDefault(PWindowHandle, DWindowHandle);
            WindowBinding.WindowTitle = aml.GetStringDefault(PWindowTitle, DWindowTitle);
            WindowBinding.WindowClass = aml.GetStringDefault(PWindowClass, DWindowClass);
	        WindowBinding.WindowHandle = handle.ToString();

	        // AML has no window check keys, so the flags come from the values. Save omits
	        // unfiltered fields, which then read back as "*" or 0 and stay unfiltered. A filter
	        // set to exactly "*" or handle 0 also reloads as unfiltered.
	        WindowBinding.IsFilteredByWindowTitle = !string.Equals( WindowBinding.WindowTitle, "*" );
	        WindowBinding.IsFilteredByWindowClass = !string.Equals( WindowBinding.WindowClass, "*" );
	        WindowBinding.IsFilteredByWindowHandle = ( handle != 0 );

            IsChildWindow = aml.GetBooleanDefault(PChildWindow, DChildWindow);
	        MustContainObjects = aml.GetBooleanDefault( PContainsObjects, DContainsObjects );
	        // The set list is cleared first and rebuilt only when MustContainObjects is true.
	        ObjectBindings.Clear();

	        if ( MustContainObjects )
	        {
		        if ( UsingObsoleteObjectNotation( aml ) )
		        {
			        // Each legacy key holds a comma list indexed by object. The default is null,
			        // which SplitDelimited turns into an empty list.
			        List<string> objectCheckTypes       = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteCheckObjectType,  null ) ) );
			        List<string> objectCheckNames       = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteCheckObjectName,  null ) ) );
			        List<string> objectCheckValues      = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteCheckObjectValue, null ) ) );
			        List<string> objectCheckClasses     = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteCheckObjectClass, null ) ) );
			        List<string> objectCheckPositions   = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteCheckObjectPosition, null ) ) );
			        List<string> objectTypes            = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteObjectType,  null ) ) );
			        List<string> objectNames            = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteObjectName,  null ) ) );
			        List<string> objectValues           = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteObjectValue, null ) ) );
			        List<string> objectClasses          = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteObjectClass, null ) ) );
			        List<string> objectXPositions       = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteObjectX, null ) ) );
			        List<string> objectYPositions       = new List<string>( SplitDelimited( aml.GetStringDefault( PObsoleteObjectY, null ) ) );

			        // The number of sets is the length of the longest CHECK list, and the value
			        // lists do not count. For example, CHECKOBJECTTYPE "YES,NO" with
			        // CHECKOBJECTNAME "YES" gives 2 sets, and the second has only a Type property.
			        int listSize = (new int[] { objectCheckTypes.Count, objectCheckNames.Count, objectCheckValues.Count, objectCheckClasses.Count, objectCheckPositions.Count }).Max();

			        for ( int i = 0; i < listSize; i++ )
			        {
				        // The set is added before it is filled. Legacy sets get properties in the
				        // order Type, Name, Value, Class, X, Y and never get an ID property.
				        ObjectPropertySetBinding wcb = new ObjectPropertySetBinding();

				        ObjectBindings.Add( wcb );

				        if ( i < objectCheckTypes.Count )
				        {
					        // A property is enabled only when its check entry equals "YES",
					        // ignoring case. A value is assigned only if the property is enabled
					        // and a value exists at the same index. A value written as two
					        // double-quote characters becomes an empty string.
					        ObjectPropertyBinding opb = new ObjectPropertyBinding { IsEnabled = "YES".Equals( objectCheckTypes[i], StringComparison.InvariantCultureIgnoreCase ), Name = PObsoletePropertyType };
					        wcb.ObjectProperties.Add( opb );

					        if ( ( i < objectTypes.Count ) && opb.IsEnabled )
						        opb.Value = string.Equals( objectTypes[i], "\"\"" ) ? string.Empty : objectTypes[i];
				        }

				        if ( i < objectCheckNames.Count )
				        {
					        ObjectPropertyBinding opb = new ObjectPropertyBinding { IsEnabled = "YES".Equals( objectCheckNames[i], StringComparison.InvariantCultureIgnoreCase ), Name = PObsoletePropertyName };
					        wcb.ObjectProperties.Add( opb );

					        if ( ( i < objectNames.Count ) && opb.IsEnabled )
						        opb.Value = string.Equals( objectNames[i], "\"\"" ) ? string.Empty : objectNames[i];
				        }

				        if ( i < objectCheckValues.Count )
				        {
					        ObjectPropertyBinding opb = new ObjectPropertyBinding { IsEnabled = "YES".Equals( objectCheckValues[i], StringComparison.InvariantCultureIgnoreCase ), Name = PObsoletePropertyValue };
					        wcb.ObjectProperties.Add( opb );

					        if ( ( i < objectValues.Count ) && opb.IsEnabled )
						        opb.Value = string.Equals( objectValues[i], "\"\"" ) ? string.Empty : objectValues[i];
				        }

				        if ( i < objectCheckClasses.Count )
				        {
					        ObjectPropertyBinding opb = new ObjectPropertyBinding { IsEnabled = "YES".Equals( objectCheckClasses[i], StringComparison.InvariantCultureIgnoreCase ), Name = PObsoletePropertyClass };
					        wcb.ObjectProperties.Add( opb );

					        if ( ( i < objectClasses.Count ) && opb.IsEnabled )
						        opb.Value = string.Equals( objectClasses[i], "\"\"" ) ? string.Empty : objectClasses[i];
				        }

				        if ( i < objectCheckPositions.Count )
				        {
							// One position check entry enables both X and Y, each taking its value
							// from its own list.
							ObjectPropertyBinding opb = new ObjectPropertyBinding { IsEnabled = "YES".Equals( objectCheckPositions[i], StringComparison.InvariantCultureIgnoreCase ), Name = PObsoletePropertyXPos };
							wcb.ObjectProperties.Add( opb );

					        if ( ( i < objectXPositions.Count ) && opb.IsEnabled )
						        opb.Value = string.Equals( objectXPositions[i], "\"\"" ) ? string.Empty : objectXPositions[i];

							ObjectPropertyBinding opb2 = new ObjectPropertyBinding { IsEnabled = "YES".Equals( objectCheckPositions[i], StringComparison.InvariantCultureIgnoreCase ), Name = PObsoletePropertyYPos };
							wcb.ObjectProperties.Add( opb2 );

							if ( ( i < objectYPositions.Count ) && opb2.IsEnabled )
								opb2.Value = string.Equals( objectYPositions[i], "\"\"" ) ? string.Empty : objectYPositions[i];
				        }
			        }
		        }
		        // Key/value list serialization model
				else
				{
				    // Key/value format: each set is parsed from the OBJECTPROPERTYSETS string. If
				    // the key is absent, no sets are added.
				    if (aml.Has(PObjectPropertySets))
				    {
					    foreach (ObjectPropertySetBinding o in ConvertStringToPropertySetBindings(aml.GetStringDefault(PObjectPropertySets, null)))
						    ObjectBindings.Add(o);
				    }
			    }
		    }
        }

        /// <summary>
        /// Mirrors Load(IAmlReader). Each Set*Default call passes the same D* default that Load
        /// falls back to.
        /// </summary>
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            aml.SetEnumDefault(PAction, WindowState, DAction);

            // Only one of TRIGGERONCE or HOLDFOCUS is written, chosen by WindowState, matching
            // Save(TriggerConstruct).
            if (WindowState == WindowState.Open)
                aml.SetBooleanDefault(PTriggerOnce, OnlyWhenOpened, DTriggerOnce);
            else if (WindowState == WindowState.Closed)
                aml.SetBooleanDefault(PTriggerOnce, OnlyWhenClosed, DTriggerOnce);
            else if (WindowState == WindowState.Focused) 
                aml.SetBooleanDefault(PHoldFocus, HoldFocus, DHoldFocus);

            aml.SetIntegerDefault(PDelay, (int) TriggerDelay.TotalMilliseconds, DDelay);

	        int handle = 0;
	        // A failed parse leaves 0. A handle is written only when filtering by handle, so 0 or
	        // unparseable text reloads as no handle filter.
	        int.TryParse( WindowBinding.WindowHandle, out handle );

	        // Unfiltered title and class are not written, so Load reads the "*" default and infers
	        // no filter.
	        if ( WindowBinding.IsFilteredByWindowTitle )
			{
		        aml.SetStringDefault( PWindowTitle, WindowBinding.WindowTitle, DWindowTitle );
	        }

	        if ( WindowBinding.IsFilteredByWindowClass )
			{
		        aml.SetStringDefault( PWindowClass, WindowBinding.WindowClass, DWindowClass );
	        }

	        if ( WindowBinding.IsFilteredByWindowHandle )
			{
		        aml.SetIntegerDefault( PWindowHandle, handle, DWindowHandle );
	        }

	        if ( WindowState == WindowState.Focused || WindowState == WindowState.NotFocused )
	        {
		        aml.SetBooleanDefault( PChildWindow, IsChildWindow, DChildWindow );
	        }

	        aml.SetBooleanDefault( PContainsObjects, MustContainObjects, DContainsObjects );

			// Object sets are always saved in the key/value OBJECTPROPERTYSETS form, never as the
			// legacy lists, and only when MustContainObjects is true.
			if ( MustContainObjects )
			{
				aml.SetString( PObjectPropertySets, ConvertPropertySetBindingsToString( this.ObjectBindings ), false );
			}
        }
        #endregion
    }
}
