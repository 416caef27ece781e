/*
 * Lazily gets a detector from DALFactory and keeps it in a static field for reuse, then runs its
 * Detect check; if no detector is obtained, the call does nothing.
 */
namespace ICommon {
    /// <summary>
    /// 环境检测类
    /// </summary>
    public class EnvironmentDetect {
        private static IEnvironmentDetect detecter = null;

        /// <summary>
        /// 检测软件运行环境
        /// </summary>
        public static void Detect() {
            if (detecter == null) {
                detecter = DALFactory.Create_EnvironmentDetect();
            }
            if (detecter == null)
                return;

            detecter.Detect();
        }
    }

}
