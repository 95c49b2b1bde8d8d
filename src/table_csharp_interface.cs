using System.IO;

/// <summary>
/// One row of a record table (Tables/*.bytes). RecordTable&lt;T&gt; creates each row with new T() and
/// lets it read its own columns.
/// </summary>
public interface table_csharp_interface
{
    /// <summary>
    /// Reads the row's columns in file order and returns the row's id, the key of FindRecord.
    /// </summary>
    uint Load(BinaryReader br);
}
