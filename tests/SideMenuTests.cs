/*
 * Checks that executing the help button command passes its argument to subscribers as the Data of
 * the ClickEventArgs raised through CanExecuteChanged.
 */
using IXVEVO.SideMenuModule;
using IXVEVO.SideMenuModule.Models;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Tests
{
    [TestClass]
    public class SideMenuTests
    {
        [TestMethod]
        public void ButtonCommandDeliversButtonNameToHandler()
        {
            object received = null;
            SideMenuCommand.HelpButtonClickCommand.CanExecuteChanged += (sender, e) => received = ((ClickEventArgs)e).Data;

            SideMenuCommand.HelpButtonClickCommand.Execute("Help");

            Assert.AreEqual("Help", received);
        }
    }
}
