/*
 * Smoke tests for PerKeyZoneSelectionHelper, built over a new, empty Grid before each test.
 * StartSelect is given an empty KeySequence, and StopSelect is called without a prior start, so
 * each covers an empty or idle case. Nothing is asserted.
 */
using System.Windows.Controls;

using Aurora.Omen.Controls;
using Aurora.Omen.Utilities;
using Aurora.Settings;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class PerKeyZoneSelectionHelperTests
    {
        private PerKeyZoneSelectionHelper _helper;

        #region Test Initialize / Cleanup

        [TestInitialize]
        public void Init()
        {
            _helper = new PerKeyZoneSelectionHelper(new Grid());
        }

        [TestCleanup]
        public void Cleanup()
        {
            _helper = null;
        }

        #endregion

        [TestMethod]
        public void TestStartSelect()
        {
            _helper.StartSelect(new KeySequence());
        }

        [TestMethod]
        public void TestStopSelect()
        {
            _helper.StopSelect();
        }


    }
}
