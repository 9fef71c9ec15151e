/*
 * The contract that a side-menu entry exposes to the view: display names, image paths, text data,
 * a click command, a style, and visibility and state flags.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace IXVEVO.SideMenuModule.Models
{
    public interface IMenuItem
    {
        string BadgeImage { get; set; }//新功能按钮提示
        string MenuAutomationId { get; set; }
        string MenuName { get; set; }
        string MenuImage { get; set; }
        string HomeImage { get; set; }
        string MenuImagePressed { get; set; }
        string MenuData { get; set; }
        /// <summary>
        /// Typed as the concrete ClickCommand, so an implementation cannot supply some other
        /// ICommand here.
        /// </summary>
        ClickCommand MenuCommand { get; set; }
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
