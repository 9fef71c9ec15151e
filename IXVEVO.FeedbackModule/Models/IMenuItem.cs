/*
 * Describes one menu entry as settable data: its name, description and automation id, image paths
 * held as strings, a style and a set of boolean flags. It also carries a string action in
 * MenuCommand, with MenuData as a separate string.
 */
namespace IXVEVO.FeedbackModule.Models
{
    using System;
    using System.Windows;

    public interface IMenuItem
    {
        string BadgeImage { get; set; }

        string MenuAutomationId { get; set; }

        string MenuName { get; set; }

        string MenuImage { get; set; }

        string HomeImage { get; set; }

        string MenuImagePressed { get; set; }

        string MenuData { get; set; }

        /// <summary>
        /// Takes a single string argument; the interface does not fix which string a caller passes.
        /// </summary>
        Action<string> MenuCommand { get; set; }
        Style MenuStyle { get; set; }

        bool MenuEnabled { get; set; }

        bool MenuChecked { get; set; }

        bool MenuVisibility { get; set; }

        bool NewVisibility { get; set; }

        bool IsPrime { get; set; }

        bool LoginRequired { get; set; }

        string MenuDescription { get; set; }
    }
}
