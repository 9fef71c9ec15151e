/*
 * Event data that carries a toggle's new on/off state to StateChanged handlers.
 */
using System;

namespace IXVEVO.UnifiedLogin.Views
{
    public class StateArgs : EventArgs
    {
        public bool On { get; set; }
    }
}
