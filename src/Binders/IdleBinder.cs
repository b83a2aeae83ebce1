/*
 * Holds an idle trigger's delay as a number plus a time unit and moves the pair between an
 * IdleTriggerConstruct or AML markup and the binder. Delay combines the two through the base
 * GetTimeSpan helper, so it reflects whichever pair was last loaded or set.
 */
using AMA = AutoMate.Accessibility;
using AutoMate.Constructs;
using AutoMate.Constructs.v11;
using System;
using D = System.Diagnostics.Debug;

namespace AutoMate.Triggers.Stock.Binders
{
    public class IdleBinder : GenericBinder
    {
        #region Props
        /// <summary>
        /// Attribute names in the markup: DELAY carries the count and MEASURE carries the unit.
        /// </summary>
        private const   string  PMeasure        =   "MEASURE";
        private const   string  PDelay          =   "DELAY";

        /// <summary>
        /// Defaults shared by the markup Load and Save, so a value that Save leaves out is restored
        /// by Load.
        /// </summary>
        private const   TimeUnit DMeasure        =   TimeUnit.Minutes;
        private const   int     DDelay          =   1;

        /// <summary>
        /// DelayValue and DelayUnits are stored separately, so changing only one of them changes
        /// Delay. For example, 90 with Seconds gives ninety seconds.
        /// </summary>
        public int DelayValue
        {
            get{return GetInteger("DelayValue");}
            set{SetValue("DelayValue",value);}
        }

        public TimeUnit DelayUnits
        {
            get{return GetValue<TimeUnit>("DelayUnits");}
            set{SetValue("DelayUnits",value);}
        }
        
        /// <summary>
        /// Combines value and unit, e.g. 5 with Minutes gives five minutes.
        /// </summary>
        public TimeSpan Delay
        {
            get{return GetTimeSpan(DelayValue, DelayUnits);}
        }
        #endregion
        #region ADL
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);
            
            var idle  =   (IdleTriggerConstruct)construct;
            
            // The construct path copies both values without any default, so a zero delay loads as
            // zero rather than one.
            DelayValue  =   idle.Delay;
            DelayUnits  =   idle.Measure;
        }
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);

            var idle                =   (IdleTriggerConstruct)construct;
            
            idle.Delay              =   DelayValue;
            idle.Measure            =   DelayUnits;

        }
        #endregion
        #region AML
        /// <summary>
        /// A missing delay reads as 1 and a missing unit as Minutes, so the default is one minute.
        /// </summary>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);
            
            DelayValue      =   aml.GetIntegerDefault(PDelay, DDelay);
            DelayUnits      =   aml.GetEnumDefault(PMeasure, DMeasure);

        }
        /// <summary>
        /// Values equal to the defaults, 1 and Minutes, are omitted from the markup.
        /// </summary>
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            aml.SetIntegerDefault(PDelay, DelayValue, DDelay);
            aml.SetEnumDefault(PMeasure, DelayUnits, DMeasure);

        }
        #endregion
    }
}
