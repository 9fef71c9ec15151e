/*
 * Exercises a TaskScheduler built with the id "taskId": Create runs before every test and Delete
 * after it, so Run and Stop each act on a newly created instance.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ZLightSpaceHelper;

namespace ZLightSpaceHelperTest
{
    [TestClass]
    public class TaskSchedulerTests
    {
        TaskScheduler _taskScheduler;

        [TestInitialize]
        public void Init()
        {
            _taskScheduler = new TaskScheduler("taskId");
            _taskScheduler.Create();
        }

        [TestCleanup]
        public void Cleanup()
        {
            _taskScheduler.Delete();
        }

        [TestMethod]
        public void TestRun()
        {
            // With no assertion, this passes unless Run throws.
            _taskScheduler.Run();
        }

        [TestMethod]
        public void TestStop()
        {
            _taskScheduler.Stop();
        }
    }
}
