using System;
using Serialization;

namespace Soft.Core
{
    /// <summary>
    /// XML serialization of settings objects to files, as ConfigObjectManager and the programs use
    /// it. Pack/Unpack take a file name under the application directory, the FullPathFile pair a
    /// full path. The work is SerializationHelper's; a file that is missing or does not load gives null.
    /// </summary>
    public static class Serializer
    {
        public static void Pack(string fileName, object value)
        {
            SerializationHelper.SaveXmlToAppPath(fileName, value);
        }

        public static object Unpack(string fileName, Type type)
        {
            return SerializationHelper.LoadXmlFromAppPath(fileName, type);
        }

        public static void PackFullPathFile(string fullPathFile, object value)
        {
            SerializationHelper.SaveXml(fullPathFile, value);
        }

        public static object UnpackFullPathFile(string fullPathFile, Type type)
        {
            return SerializationHelper.LoadXml(fullPathFile, type);
        }
    }
}
