/*
 * Defines the protobuf-net message Send6000 with two required strings and a required uint at tags
 * 1 to 3, plus an extension store for fields the contract does not declare.
 */
using System;
using ProtoBuf;

namespace netpackage
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Send6000")]
    public class Send6000 : global::ProtoBuf.IExtensible
    {
        private string _teststring1;
        private string _teststring2;
        private uint _testuint;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The tag numbers, not the property names, set the wire format, so they must match the
        /// peer's schema.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"teststring1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string teststring1
        {
            get { return _teststring1; }
            set { _teststring1 = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"teststring2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string teststring2
        {
            get { return _teststring2; }
            set { _teststring2 = value; }
        }
        /// <summary>
        /// TwosComplement here is plain varint encoding, so small testuint values take few bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"testuint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint testuint
        {
            get { return _testuint; }
            set { _testuint = value; }
        }
        /// <summary>
        /// Creates the store in extensionObject on demand, and only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
