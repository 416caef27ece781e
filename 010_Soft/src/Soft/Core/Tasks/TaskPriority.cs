/*
 * Task priority levels, marked as data-contract members so they serialize by name.
 */
using System.Runtime.Serialization;

namespace Soft.Core.Tasks
{
    [DataContract]
    public enum TaskPriority
    {
        [EnumMember]
        Normal,

        [EnumMember]
        High
    }
}
