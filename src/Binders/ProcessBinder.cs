/*
 * Binds a process trigger's action, process name and two flags between a ProcessTriggerConstruct
 * or AML markup and the binder. Both Load paths turn a stored name of "*" into an empty string,
 * and both Save paths turn an empty name back into "*", so the binder shows that case as an empty
 * name. On save, Started is written only for the Ended action, and TriggerOnce is written for
 * every action except Hung.
 */
using System;
using Guid = System.Guid;

using AMA = AutoMate.Accessibility;
using AutoMate.Constructs;
using AutoMate.Constructs.v11;


namespace AutoMate.Triggers.Stock.Binders
{
    public class ProcessBinder : GenericBinder
    {
        #region FIELDS
        /// <summary>
        /// Markup attribute names used by the AML Load and Save.
        /// </summary>
        const string PAction        =   "ACTION";
        const string PProcessName   =   "PROCESSNAME";
        const string PTriggerOnce   =   "TRIGGERONCE";
        const string PStarted       =   "STARTED";

        private const   bool            DTriggerOnce    =   false;
        private const   bool            DStarted        =   false;
        #endregion
        #region PROPERTIES
        
        
        public  ProcessState    Action
        {
            get{return GetValue<ProcessState>("Action");}
            set{SetValue("Action", value);}
        }

        public  string          ProcessName
        {
            get{return GetString("ProcessName");}
            set{SetValue("ProcessName", value);}
        }

        public bool TriggerOnce
        {
            get{return GetBoolean("TriggerOnce");}
            set{SetValue("TriggerOnce", value);}
        }

        public  bool    Started
        {
            get{return GetBoolean("Started");}
            set{SetValue("Started", value);}
        }
        #endregion
        #region ADL
        
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            var process         = (ProcessTriggerConstruct)construct;

            Action              = process.Action;
            ProcessName         = process.ProcessName;
            
            // Only an exact "*" is cleared. A name such as "app*" is kept as given.
            if (!string.IsNullOrEmpty(ProcessName) && ProcessName.Equals("*")) ProcessName = string.Empty;
            
            Started             = process.Started;
        
            TriggerOnce         = process.TriggerOnce;
        }

        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);
            
            var process             = (ProcessTriggerConstruct)construct;

            process.Action          = Action;
            // An empty name is turned back into "*", the any-process name it is shown for.
            process.ProcessName     = string.IsNullOrEmpty(ProcessName) ? "*" : ProcessName;
            
            // When the action does not use Started or TriggerOnce, the construct's property is not
            // assigned, so it keeps its earlier value.
            if(Action == ProcessState.Ended)
                process.Started     = Started;
            
            if(Action != ProcessState.Hung)
                process.TriggerOnce = TriggerOnce;
        }
        #endregion
        #region AML
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);
            
            // A missing ACTION loads as Hung. PROCESSNAME has no default and is read as stored.
            Action          =   aml.GetEnumDefault(PAction,ProcessState.Hung);
            ProcessName     =   aml.GetString(PProcessName);
            if (!string.IsNullOrEmpty(ProcessName) && ProcessName.Equals("*")) ProcessName = string.Empty;
            // Both flags are read whatever the action, each defaulting to false, even though Save
            // writes them only for the actions that use them.
            Started         =   aml.GetBooleanDefault(PStarted, DStarted);
            TriggerOnce     =   aml.GetBooleanDefault(PTriggerOnce, DTriggerOnce);
        }

        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            aml.SetEnumDefault(PAction,Action,ProcessState.Hung);
             
            // An empty name is written as "*", which Load turns back into an empty name.
            aml.SetString(PProcessName,string.IsNullOrEmpty(ProcessName) ? "*" : ProcessName,false);
                        
            if(Action == ProcessState.Ended)
                aml.SetBooleanDefault(PStarted,Started,DStarted);

            if(Action != ProcessState.Hung)
                aml.SetBooleanDefault(PTriggerOnce,TriggerOnce, DTriggerOnce);
            
        }
        #endregion
    }
}
