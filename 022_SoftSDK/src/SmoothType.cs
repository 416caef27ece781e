/*
 * Enumerates three options, implicitly numbered 0, 1 and 2 in declaration order.
 */
namespace Soft.SDK
{
	public enum SmoothType
	{
		AvgValue,
		CenterValue,
		Gaussian
	}
}
