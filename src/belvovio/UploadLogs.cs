#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace belvovio
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QpItemCount")]
    public partial class QpItemCount : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Backing field for tag 1. A new instance holds 0 here and in _Count, and both are still
        /// written because the members are required.
        /// </summary>
        private int _Id;
        private int _Count;
        /// <summary>
        /// Created lazily by GetExtensionObject; protobuf-net keeps fields it does not recognise
        /// here and writes them back out when serializing.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor while reading.
        /// </summary>
        public QpItemCount() {}

        /// <summary>
        /// Required members are written even when zero. TwosComplement writes a plain varint, so an
        /// Id of 1 takes one byte while -1 takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Tag 2, with the same encoding as Id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        /// <summary>
        /// Explicit implementation, reachable only through an IExtensible reference; with
        /// createIfMissing false it returns null when nothing has been stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllOpLog")]
    public partial class AllOpLog : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Tags 1 to 4 (SnId, UserId, OpType, WriteDateTimeStamp) are required and always written;
        /// every member from tag 5 on is optional.
        /// </summary>
        private uint _SnId;
        private uint _UserId;
        private int _OpType;
        /// <summary>
        /// String fields start as the empty string, matching their DefaultValue attribute, so an
        /// unset string is left out when writing and reads back as empty.
        /// </summary>
        private string _UserName = "";
        private long _WriteDateTimeStamp;
        /// <summary>
        /// Change and Final counters are skipped when they equal their DefaultValue of 0, so a
        /// record with only ChangeGold = 50 writes just tag 12 among them.
        /// </summary>
        private int _ChangeDiamond;
        private int _ChangeGold;
        private int _ChangeInsureGold;
        private int _ChangeIngot;
        private int _ChangeQpTitleScore;
        private int _ChangeQpMedal;
        private int _FinalDiamond;
        private int _FinalGold;
        private int _FinalInsureGold;
        private int _FinalIngot;
        private int _FinalQpTitleScore;
        /// <summary>
        /// Readonly and created here. The property has no setter, so protobuf-net fills this same
        /// list while reading and appends one element per tag 27 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::belvovio.QpItemCount> _QpTaskRewardItem = new global::System.Collections.Generic.List<global::belvovio.QpItemCount>();
        private int _Unused;
        /// <summary>
        /// Null until assigned; a null QpItem is not written, and a non-null one is nested as a
        /// length-prefixed QpItemCount message under tag 31.
        /// </summary>
        private global::belvovio.QpItemCount _QpItem = null;
        private int _QpGameKindId;
        private int _QpGameRoomId;
        private string _QpGameRoomName = "";
        private string _QpGameUuid = "";
        private int _QpTaskId;
        private string _QpTaskName = "";
        /// <summary>
        /// Timestamps are longs with the same varint encoding; this class fixes no unit or epoch
        /// for them.
        /// </summary>
        private long _QpGameStartTimeStamp;
        private int _QpGameTableId;
        private int _QpGameChairId;
        private long _QpMatchStartTimeStamp;
        private int _QpMatchRank;
        private int _QpMatchScore;
        private global::ProtoBuf.IExtension extensionObject;

        public AllOpLog() {}

        /// <summary>
        /// TwosComplement on a uint writes its plain varint, so 4294967295 takes five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint SnId
        {
            get { return _SnId; }
            set { _SnId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"OpType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int OpType
        {
            get { return _OpType; }
            set { _OpType = value; }
        }
        /// <summary>
        /// Declared before tag 4, but protobuf-net writes members in tag order, so on the wire this
        /// comes after WriteDateTimeStamp.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        /// <summary>
        /// Required, so a timestamp of 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"WriteDateTimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long WriteDateTimeStamp
        {
            get { return _WriteDateTimeStamp; }
            set { _WriteDateTimeStamp = value; }
        }
        /// <summary>
        /// With IsRequired false and DefaultValue 0, a zero is never written, so a reader cannot
        /// tell an explicit zero change from an absent one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ChangeDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChangeDiamond
        {
            get { return _ChangeDiamond; }
            set { _ChangeDiamond = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ChangeGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChangeGold
        {
            get { return _ChangeGold; }
            set { _ChangeGold = value; }
        }
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"ChangeInsureGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChangeInsureGold
        {
            get { return _ChangeInsureGold; }
            set { _ChangeInsureGold = value; }
        }
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"ChangeIngot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChangeIngot
        {
            get { return _ChangeIngot; }
            set { _ChangeIngot = value; }
        }
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"ChangeQpTitleScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChangeQpTitleScore
        {
            get { return _ChangeQpTitleScore; }
            set { _ChangeQpTitleScore = value; }
        }
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ChangeQpMedal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChangeQpMedal
        {
            get { return _ChangeQpMedal; }
            set { _ChangeQpMedal = value; }
        }
        /// <summary>
        /// Tags 21 to 25 hold the Final amounts. Tags 17 to 20 are not mapped in this class, so
        /// data under them goes to the extension object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"FinalDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FinalDiamond
        {
            get { return _FinalDiamond; }
            set { _FinalDiamond = value; }
        }
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"FinalGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FinalGold
        {
            get { return _FinalGold; }
            set { _FinalGold = value; }
        }
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"FinalInsureGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FinalInsureGold
        {
            get { return _FinalInsureGold; }
            set { _FinalInsureGold = value; }
        }
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"FinalIngot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FinalIngot
        {
            get { return _FinalIngot; }
            set { _FinalIngot = value; }
        }
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"FinalQpTitleScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FinalQpTitleScore
        {
            get { return _FinalQpTitleScore; }
            set { _FinalQpTitleScore = value; }
        }
        /// <summary>
        /// An empty list writes nothing. Each element is written as its own tag 27 entry rather
        /// than packed, because the elements are messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(27, Name=@"QpTaskRewardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::belvovio.QpItemCount> QpTaskRewardItem
        {
            // Callers can add to or clear this list but cannot replace it.
            get { return _QpTaskRewardItem; }
        }

        /// <summary>
        /// Tag 30 follows the same rule as the other optional ints: it is left out when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"Unused", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Unused
        {
            get { return _Unused; }
            set { _Unused = value; }
        }
        /// <summary>
        /// default(QpItemCount) is null, so only a non-null item is serialized.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"QpItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(global::belvovio.QpItemCount))]
        public global::belvovio.QpItemCount QpItem
        {
            get { return _QpItem; }
            set { _QpItem = value; }
        }
        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"QpGameKindId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpGameKindId
        {
            get { return _QpGameKindId; }
            set { _QpGameKindId = value; }
        }
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"QpGameRoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpGameRoomId
        {
            get { return _QpGameRoomId; }
            set { _QpGameRoomId = value; }
        }
        /// <summary>
        /// QpGameRoomName, QpGameUuid and QpTaskName are length-prefixed UTF-8 strings, and an
        /// empty value is left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"QpGameRoomName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string QpGameRoomName
        {
            get { return _QpGameRoomName; }
            set { _QpGameRoomName = value; }
        }
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"QpGameUuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string QpGameUuid
        {
            get { return _QpGameUuid; }
            set { _QpGameUuid = value; }
        }
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"QpTaskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpTaskId
        {
            get { return _QpTaskId; }
            set { _QpTaskId = value; }
        }
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"QpTaskName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string QpTaskName
        {
            get { return _QpTaskName; }
            set { _QpTaskName = value; }
        }
        /// <summary>
        /// Optional long, left out when 0; a negative value would take ten bytes as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"QpGameStartTimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long QpGameStartTimeStamp
        {
            get { return _QpGameStartTimeStamp; }
            set { _QpGameStartTimeStamp = value; }
        }
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"QpGameTableId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpGameTableId
        {
            get { return _QpGameTableId; }
            set { _QpGameTableId = value; }
        }
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"QpGameChairId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpGameChairId
        {
            get { return _QpGameChairId; }
            set { _QpGameChairId = value; }
        }
        [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"QpMatchStartTimeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long QpMatchStartTimeStamp
        {
            get { return _QpMatchStartTimeStamp; }
            set { _QpMatchStartTimeStamp = value; }
        }
        /// <summary>
        /// QpMatchRank and QpMatchScore are optional, so a rank or score of 0 looks the same as no
        /// match data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"QpMatchRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpMatchRank
        {
            get { return _QpMatchRank; }
            set { _QpMatchRank = value; }
        }
        [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name=@"QpMatchScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int QpMatchScore
        {
            get { return _QpMatchScore; }
            set { _QpMatchScore = value; }
        }

        /// <summary>
        /// The same lazily created extension store as in QpItemCount; fields under tags this class
        /// does not map, such as 6 to 10 or 26, are kept here.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
