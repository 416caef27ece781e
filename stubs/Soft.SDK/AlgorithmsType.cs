// Stand-in for the vendor SDK's AlgorithmsType enum (grey-scale algorithms), which is not in the repo; the names are the
// ones ImageFilters.ToGrayscale switches on.
namespace Soft.SDK
{
    public enum AlgorithmsType
    {
        maxPixel,
        average,
        Weight
    }
}
