/*
 * Defines the protobuf-net message Rev6000 with a required string, int and uint at tags 1 to 3,
 * plus an extension store that keeps unknown fields read from the wire.
 */
using System;
using ProtoBuf;

namespace netpackage
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Rev6000")]
    public class Rev6000 : global::ProtoBuf.IExtensible
    {
        private string _teststring;
        private int _testint;
        private uint _testuint;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it holds its default value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"teststring", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string teststring
        {
            get { return _teststring; }
            set { _teststring = value; }
        }
        /// <summary>
        /// TwosComplement is plain varint encoding, so a negative testint takes ten bytes on the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"testint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int testint
        {
            get { return _testint; }
            set { _testint = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"testuint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint testuint
        {
            get { return _testuint; }
            set { _testuint = value; }
        }
        /// <summary>
        /// Returns the stored extension object and creates it only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
