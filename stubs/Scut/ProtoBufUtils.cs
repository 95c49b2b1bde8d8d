// Stand-in for ZyGames.Framework.Common.Serialization.ProtoBufUtils of the Scut framework:
// protobuf-net serialization to and from byte arrays.
using System;
using System.IO;
using ProtoBuf;

namespace ZyGames.Framework.Common.Serialization
{
    public static class ProtoBufUtils
    {
        /// <summary>
        /// With <paramref name="throwOnError"/> false a failure gives null instead of an exception.
        /// </summary>
        public static byte[] Serialize(object value, bool throwOnError)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Serializer.NonGeneric.Serialize(ms, value);
                    return ms.ToArray();
                }
            }
            catch (Exception) when (!throwOnError)
            {
                return null;
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return Serializer.Deserialize<T>(ms);
            }
        }
    }
}
