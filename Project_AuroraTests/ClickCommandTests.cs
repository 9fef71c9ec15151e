/*
 * Each test builds a new ClickCommand and attaches an empty handler to CanExecuteChanged. It then
 * calls CanExecute or Execute with a null parameter, and the test passes if nothing throws.
 */
using Aurora.Omen.Command;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;

namespace Project_AuroraTests
{
    [TestClass]
    public class ClickCommandTests
    {
        private ClickCommand _clickCommand;

        private void EventHandler(object sender, EventArgs e) { }

        [TestInitialize]
        public void Init()
        {
            this._clickCommand = new ClickCommand();
            // With a subscriber attached, any CanExecuteChanged raised during a test has a
            // listener to reach.
            this._clickCommand.CanExecuteChanged += EventHandler;
        }

        [TestCleanup]
        public void Cleanup()
        {
            this._clickCommand = null;
        }

        [TestMethod]
        public void TestCanExecute()
        {
            this._clickCommand.CanExecute(null);
        }

        [TestMethod]
        public void TestExecute()
        {
            this._clickCommand.Execute(null);
        }
    }
}
