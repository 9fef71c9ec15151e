/*
 * Click event arguments that carry one untyped payload object.
 */
using System;
namespace IXVEVO.OmenShareCommonLib.Command
{
    public class ClickEventArgs : EventArgs
    {
        /// <summary>
        /// Typed object, so handlers must cast it.
        /// </summary>
        public object Data;
    }
}
