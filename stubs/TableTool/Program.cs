// Stand-in for the table export tool that made Tables/*.bytes from the design tables. Each plain
// table <Name>.tsv becomes <Name>.bytes: the row count as a uint, then each row's columns written
// with BinaryWriter in the order the matching *DataCell.Load reads them, the whole packed as LZMA
// (5 property bytes, the unpacked size as a little-endian long, the packed stream), which
// SevenZipHelper.Unzip unpacks.
//
// A .tsv file: lines starting with '#' are comments; the first other line names the columns as
// "type name" separated by tabs (types u8, u16, u32, i32, str); every further line is one row, its
// cells separated by tabs. In str cells "\n" stands for a line break.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SharpCompress.Compressors.LZMA;

static class TableTool
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: TableTool <source folder> <output folder>");
            return 2;
        }
        Directory.CreateDirectory(args[1]);
        foreach (string source in Directory.GetFiles(args[0], "*.tsv"))
        {
            string target = Path.Combine(args[1], Path.GetFileNameWithoutExtension(source) + ".bytes");
            try
            {
                File.WriteAllBytes(target, Pack(Convert(source)));
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine(source + ": " + e.Message);
                return 1;
            }
        }
        return 0;
    }

    static byte[] Convert(string source)
    {
        string[] types = null;
        List<string[]> rows = new List<string[]>();
        foreach (string line in File.ReadAllLines(source, Encoding.UTF8))
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] cells = line.Split('\t');
            if (types == null)
            {
                types = Array.ConvertAll(cells, c => c.Trim().Split(' ')[0]);
                continue;
            }
            if (cells.Length != types.Length)
            {
                throw new FormatException(string.Format("row {0} has {1} cells, the header names {2}", rows.Count + 1, cells.Length, types.Length));
            }
            rows.Add(cells);
        }
        if (types == null)
        {
            throw new FormatException("no header line");
        }

        MemoryStream ms = new MemoryStream();
        using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8))
        {
            bw.Write((uint)rows.Count);
            foreach (string[] row in rows)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    WriteCell(bw, types[i], row[i]);
                }
            }
        }
        return ms.ToArray();
    }

    static void WriteCell(BinaryWriter bw, string type, string cell)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        switch (type)
        {
            case "u8": bw.Write(byte.Parse(cell, inv)); break;
            case "u16": bw.Write(ushort.Parse(cell, inv)); break;
            case "u32": bw.Write(uint.Parse(cell, inv)); break;
            case "i32": bw.Write(int.Parse(cell, inv)); break;
            case "str": bw.Write(cell.Replace("\\n", "\n")); break;
            default: throw new FormatException("unknown column type " + type);
        }
    }

    static byte[] Pack(byte[] data)
    {
        MemoryStream packed = new MemoryStream();
        byte[] properties;
        using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, packed))
        {
            properties = lzma.Properties;
            lzma.Write(data, 0, data.Length);
        }
        MemoryStream file = new MemoryStream();
        file.Write(properties, 0, properties.Length);
        file.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
        byte[] body = packed.ToArray();
        file.Write(body, 0, body.Length);
        return file.ToArray();
    }
}
