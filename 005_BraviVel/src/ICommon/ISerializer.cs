/*
 * Serialization contract over files, byte arrays and strings; each Unpack method takes the target
 * Type and returns object, so callers must cast the result.
 */
using System;

namespace ICommon
{
    /// <summary>
    /// 序列化工具
    /// </summary>
    public interface ISerializer
    {
        void Pack(string file, object data);
        void PackFullPathFile(string file, object data);
        object Unpack(string file, Type dataType);
        object UnpackFullPathFile(string file, Type dataType);
        void SerializeToBinary(string file, object data);
        object DeserializeFromBinary(string file, Type dataType);
        byte[] Pack(object source);
        string PackToString(object data);
        object Unpack(byte[] source, Type dataType);
        object UnpackStr(string source, Type dataType);
    }
}
