/*
 * Moves event-log trigger settings between an EventLogTriggerConstruct or AML markup and named
 * binder values, which are kept through the GenericBinder get and set helpers. Each source has a
 * Load that fills the five properties and falls back to defaults for missing or blank entries.
 * Each also has a matching Save that writes the properties back. Both Load paths call the base
 * Load first and then set IgnoreExistingCondition to false.
 */
using System.Linq;
using AMA = AutoMate.Accessibility;
using AutoMate.Constructs;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock;
using AutoMate.Triggers.Stock.Binders;
using Guid = System.Guid;
using System;
using D = System.Diagnostics.Debug;
using AR = AutoMate.Resources.Triggers.EventLog;

namespace AutoMate.Triggers.Stock.Binders
{
    public class EventLogBinder : GenericBinder
    {
        #region PROPS
        /// <summary>
        /// Markup attribute names read and written by the AML Load and Save below.
        /// </summary>
        private const   string      PLogType            =   "LOGTYPE";
        private const   string      PEventSource        =   "EVENTSOURCE";
        private const   string      PEventType          =   "EVENTTYPE";
        private const   string      PEventCategory      =   "EVENTCATEGORY";
        private const   string      PDescription        =   "DESCRIPTION";

        /// <summary>
        /// Fallback values for settings the construct or markup leaves out. Only these four have
        /// defaults here; Type falls back to EventType.Any separately.
        /// </summary>
        private         string      DLogType            =   AR.R.ApplicationEnumlabel;
        private         string      DDescription        =   "*";
        private         string      DEventSource        =   AR.R.TriggersEventGeneralAllSources;
        private         string      DEventCategory      =   AR.R.TriggersEventGeneralCategoryAll;

        /// <summary>
        /// Each property reads and writes its value through the base helpers under a string key
        /// that matches its own name, so the getter and setter must use the same key.
        /// </summary>
        public  string      Log
        {
            get{return GetString("Log");}
            set{SetValue("Log",value);}
        }
        
        public  string      Source
        {
            get{return GetString("Source");}
            set{SetValue("Source", value);}
        }
        
        public  EventType   Type
        {
            get{return GetValue<EventType>("Type");}
            set{SetValue("Type", value);}
        }
        
        public  string      Category
        {
            get{return GetString("Category");}
            set{SetValue("Category", value);}
        }
        
        public  string      Description
        {
            get{return GetString("Description");}
            set{SetValue("Description", value);}
        }
        #endregion
        #region ADL
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            var args                    =   (EventLogTriggerConstruct)construct;
            
            Log                         =   args.LogType;
            Source                      =   args.EventSource;
            Type                        =   args.EventType;
            Category                    =   args.EventCategory;
            Description                 =   args.EventDescription;

            // Blank or whitespace-only values from the construct are replaced by the defaults.
            // Type and Description are taken as they are, so an empty description stays empty on
            // this path, while the markup path defaults it to "*".
            if(String.IsNullOrWhiteSpace(Log))          Log         =   DLogType;
            if(String.IsNullOrWhiteSpace(Source))       Source      =   DEventSource;
            if(String.IsNullOrWhiteSpace(Category))     Category    =   DEventCategory;
            
            //no need to specify existing event log records
            IgnoreExistingCondition     =   false;
            
        }

        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);
            
            var args                    =   (EventLogTriggerConstruct)construct;
            
            args.LogType                    =   Log;
            args.EventSource                =   Source;
            args.EventType                  =   Type;
            args.EventCategory              =   Category;
            args.EventDescription           =   Description;
        }
        #endregion
        #region AML
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);
            
            // Each read returns the given default when the attribute is absent. For example,
            // markup without LOGTYPE loads Log as DLogType.
            Log                     =   aml.GetStringDefault(PLogType, DLogType);
            Source                  =   aml.GetStringDefault(PEventSource, DEventSource);
            Type                    =   aml.GetEnumDefault(PEventType,EventType.Any);
            Category                =   aml.GetStringDefault(PEventCategory, DEventCategory);
            Description             =   aml.GetStringDefault(PDescription, DDescription);
            
            //no need to specify existing event log records
            IgnoreExistingCondition     =   false;

        }
        
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);
            
            // Log, category and description go through plain SetString. Only the source and type
            // use the default-aware setters, which are given DEventSource and EventType.Any as
            // their defaults.
            aml.SetString(PLogType, Log, false);
            aml.SetStringDefault(PEventSource, Source, DEventSource);
            aml.SetEnumDefault(PEventType, Type, EventType.Any);
            aml.SetString(PEventCategory, Category, false);
            aml.SetString(PDescription, Description, false);
        }

        #endregion
    }
}
