/*
 * Calls the IScrollInfo members of ZoomAndPanControl on a control that is created but never
 * measured, arranged or shown. No test asserts anything: each passes as long as the offset
 * setters, the line, page and mouse-wheel moves, MakeVisible and the property getters run without
 * throwing. Init and Cleanup give every test its own instance, so an offset set in one test never
 * carries over into another.
 */
using System;
using Aurora.Omen.Utilities.ZoomAndPan;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Windows;

namespace Project_AuroraTests
{
    [TestClass]
    public class ZoomAndPanControl_IScrollInfoTests
    {
        ZoomAndPanControl _control;

        [TestInitialize]
        public void Init()
        {
            _control = new ZoomAndPanControl();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _control = null;
        }

        [TestMethod]
        public void TestSetHorizontalOffset()
        {
            // 123 is set while the control has no content or viewport size, so the test only
            // checks that the setter accepts a value in that state.
            _control.SetHorizontalOffset(123);
        }

        [TestMethod]
        public void TestSetVerticalOffset()
        {
            _control.SetVerticalOffset(123);
        }

        [TestMethod]
        public void TestLineUp()
        {
            // The line, page and wheel moves below all start from a fresh control with its default
            // offsets.
            _control.LineUp();
        }

        [TestMethod]
        public void TestLineDown()
        {
            _control.LineDown();
        }

        [TestMethod]
        public void TestLineLeft()
        {
            _control.LineLeft();
        }

        [TestMethod]
        public void TestLineRight()
        {
            _control.LineRight();
        }

        [TestMethod]
        public void TestPageUp()
        {
            _control.PageUp();
        }

        [TestMethod]
        public void TestPageDown()
        {
            _control.PageDown();
        }

        [TestMethod]
        public void TestPageLeft()
        {
            _control.PageLeft();
        }

        [TestMethod]
        public void TestPageRight()
        {
            _control.PageRight();
        }

        [TestMethod]
        public void TestMouseWheelDown()
        {
            _control.MouseWheelDown();
        }

        [TestMethod]
        public void TestMouseWheelLeft()
        {
            _control.MouseWheelLeft();
        }

        [TestMethod]
        public void TestMouseWheelRight()
        {
            _control.MouseWheelRight();
        }

        [TestMethod]
        public void TestMouseWheelUp()
        {
            _control.MouseWheelUp();
        }

        [TestMethod]
        public void TestMakeVisible()
        {
            // An unattached UIElement and an empty Rect are passed, so the test requires
            // MakeVisible not to throw for a visual outside the control's tree.
            _control.MakeVisible(new UIElement(), new Rect());
        }

        [TestMethod]
        public void TestProperties()
        {
            // Each value is only written to the test output; reading every getter on a fresh
            // control is the whole check.
            Console.WriteLine(_control.CanVerticallyScroll);
            Console.WriteLine(_control.CanHorizontallyScroll);
            Console.WriteLine(_control.ExtentWidth);
            Console.WriteLine(_control.ExtentHeight);
            Console.WriteLine(_control.ViewportWidth);
            Console.WriteLine(_control.ViewportHeight);
            Console.WriteLine(_control.ScrollOwner);
            Console.WriteLine(_control.HorizontalOffset);
            Console.WriteLine(_control.VerticalOffset);
        }
    }
}
