using NLog;
using Aurora.Profiles;

namespace Aurora
{
    /// <summary>
    /// The lighting engine's life in this process: Run starts it, Exit ends it.
    /// </summary>
    public class ProjectAurora
    {
        /// <param name="useSharedMemory">True when the background process drives the devices and
        /// gets the lighting through shared memory (Global.UsingSharedMemory).</param>
        public void Run(bool useSharedMemory)
        {
            Global.UsingSharedMemory = useSharedMemory;
            Global.LightingStateManager = new LightingStateManager();
            Global.logger?.Info($"Engine started, shared memory = {useSharedMemory}, desktop profile = {Global.LightingStateManager.DesktopProfile.Config.ID}");
        }

        /// <summary>
        /// Drops the profiles and writes out what the logger still holds.
        /// </summary>
        public void Exit()
        {
            Global.logger?.Info("Engine exiting");
            Global.LightingStateManager = null;
            LogManager.Shutdown();
        }
    }
}
