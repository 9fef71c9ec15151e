/*
 * Smoke tests that call each static OmenConfigHelper method once, mostly with null, and pass as
 * long as nothing throws; no result or state is checked. The instance built in Init is never used
 * by the tests, since every method they call is static.
 */
using Aurora.Configs;
using Aurora.Settings;
using Aurora.Settings.Layers;
using CommonLib.Configs.Struct;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Project_AuroraTests
{
    [TestClass]
    public class OmenConfigHelperTests
    {
        private OmenConfigHelper _omenConfigHelper;

        #region Test Initialize / Cleanup

        [TestInitialize]
        public void Init()
        {
            _omenConfigHelper = new OmenConfigHelper();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _omenConfigHelper = null;
        }

        #endregion

        [TestMethod]
        public void TestUpdateLayerConfig()
        {
            OmenConfigHelper.UpdateLayerConfig();
        }

        [TestMethod]
        public void TestUpdateLayerConfig_Layer()
        {
            // The cast selects the Layer overload for a null argument.
            OmenConfigHelper.UpdateLayerConfig((Layer)null);
        }

        [TestMethod]
        public void TestAddLayer()
        {
            // The null inputs from here on show how each method handles a missing argument; any
            // exception fails the test.
            OmenConfigHelper.AddLayer(null);
        }

        [TestMethod]
        public void TestDeleteLayer()
        {
            OmenConfigHelper.DeleteLayer(null);
        }

        [TestMethod]
        public void TestLayerReorder()
        {
            OmenConfigHelper.LayerReorder(null);
        }

        [TestMethod]
        public void TestUpdateBitmap()
        {
            OmenConfigHelper.UpdateBitmap(null);
        }

        [TestMethod]
        public void TestUpdateCanvas()
        {
            OmenConfigHelper.UpdateCanvas(null);
        }

        [TestMethod]
        public void TestUpdateEffectGrid()
        {
            OmenConfigHelper.UpdateEffectGrid(null);
        }


    }
}
