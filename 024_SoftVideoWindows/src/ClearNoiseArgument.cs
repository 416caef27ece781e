/*
 * Holds an on/off flag and a strength value for noise clearing.
 */
namespace Soft.Video.Windows {
    public class ClearNoiseArgument {
        public bool Enable = false;
        public float ClearNoiseValue = 0f;
    }
}
