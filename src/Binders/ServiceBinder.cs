using AMA = AutoMate.Accessibility;
using AutoMate.Constructs;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock;
using AutoMate.Triggers.Stock.Binders;
using Guid = System.Guid;
using System;
using D = System.Diagnostics.Debug;


namespace AutoMate.Triggers.Stock.Binders
{
    /// <summary>
    /// Binds service trigger settings; the running/not-running flag only applies to the Stopped and
    /// Paused states.
    /// </summary>
    public class ServiceBinder : GenericBinder
    {
        #region PROPS
        private const   string          PAction         =   "ACTION";
        private const   string          PServiceName    =   "SERVICENAME";
        private const   string          PStarted        =   "STARTED";
        

        /// <summary>
        /// Default action, shared by the markup load and save below.
        /// </summary>
        private const   ServiceState    DAction         =   ServiceState.Hung;
        private const   string          DServiceName    =   null;
        private const   bool            DStarted        =   false;
        
        public ServiceState Action
        {
            get{return GetValue<ServiceState>("Action");}
            set{SetValue("Action", value);}
        }
        
        public string ServiceName
        {
            get{return GetString("ServiceName");}
            set{SetValue("ServiceName", value);}
        }

        public bool MustBeRunning
        {
            get{return GetBoolean("MustBeRunning");}
            set{SetValue("MustBeRunning", value);}
        }
 
        #endregion
        #region ADL
        /// <summary>
        /// Copies the stored service trigger into the bindings.
        /// </summary>
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            var service     =   (ServiceTriggerConstruct)construct;
            
            Action          =   service.Action;
            // For any other action MustBeRunning is left at whatever value the binding already
            // held.
            ServiceName     =   service.ServiceName;
            
            //only show the service must be running/not running props if the services are appropriate
            if(Action == ServiceState.Stopped || Action == ServiceState.Paused)
                MustBeRunning   =   service.Started;
        }
        
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);
            
            var service     =   (ServiceTriggerConstruct)construct;
            
            service.Action      =   Action;
            service.ServiceName =   ServiceName;

            //only show the service must be running/not running props if the services are appropriate
            if(Action == ServiceState.Stopped || Action == ServiceState.Paused)
                service.Started =   MustBeRunning;
        }
        #endregion
        #region AML

        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // A missing action reads as Hung, which also skips the started flag below.
            Action          = aml.GetEnumDefault(PAction, DAction);
            
            // A missing service name reads as null.
            ServiceName     = aml.GetStringDefault(PServiceName, DServiceName);

            //only show the service must be running/not running props if the services are appropriate
            if(Action == ServiceState.Stopped || Action == ServiceState.Paused)
                MustBeRunning   =   aml.GetBooleanDefault(PStarted, DStarted);

        }

        /// <summary>
        /// The started flag is written only for Stopped or Paused, so other actions never emit it.
        /// </summary>
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);
            
            aml.SetEnumDefault(PAction, Action, DAction);
            
            // Service name is written with the last argument true, unlike the optional fields
            // elsewhere that pass false.
            aml.SetString(PServiceName, ServiceName, true);

            //only show the service must be running/not running props if the services are appropriate
            if(Action == ServiceState.Stopped || Action == ServiceState.Paused)
                aml.SetBooleanDefault(PStarted, MustBeRunning, DStarted);

        }
        #endregion
    }
}
