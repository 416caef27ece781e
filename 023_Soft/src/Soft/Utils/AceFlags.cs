/*
 * Bit values for access-control entry inheritance, combined with bitwise OR.
 */
namespace Soft.Utils
{
	internal enum AceFlags : uint
	{
		NonInheritAce = 0u,
		ObjectInheritAce = 1u,
		ContainerInheritAce = 2u,
		NoPropagateInheritAce = 4u,
		InheritOnlyAce = 8u,
		InheritedAce = 16u
	}
}
