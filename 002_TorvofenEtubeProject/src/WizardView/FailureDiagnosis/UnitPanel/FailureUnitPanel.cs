/*
 * Event argument types that carry a unit status; the change variant adds a Cancel flag that any
 * handler can set, alongside the inherited Status.
 */
using System;

using EDLinks = Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;



namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis.UnitPanel
{
    public class UnitStatusEventArgs : EventArgs
    {
           private EDLinks.UnitStatus _StatusUnit;
           public EDLinks.UnitStatus Status
           {
               get { return _StatusUnit; }
               set { _StatusUnit = value; }
           }

 
    }
    public class UnitStatusChangeEventArgs : UnitStatusEventArgs
    {
        
        private bool _Cancel;
        /// <summary>
        /// Starts false, because the bool field has no initializer.
        /// </summary>
        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

    }

    
    
}
