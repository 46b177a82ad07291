using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace QUALARA{

// A package of image files, unpacked from memory (T2D_QUALARA reads it from a TextAsset's bytes).
// Format: a ZIP archive whose entries are the files (names matched ignoring case). A bare PNG or JPEG
// (told by its first bytes) is also a package: its single file, which extractToMemory gives whatever name is asked.
public class PackageFile_QUALARA
{
    private Dictionary<string, byte[]> m_Dict_File = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
    private byte[] m_Single;

    // p_name is not used: packages come from memory through unpack.
    public PackageFile_QUALARA(string p_name)
    {
    }

    /// <summary>
    /// Returns false for null, or for bytes that are neither an image nor a ZIP archive.
    /// </summary>
    public bool unpack(byte[] p_buf)
    {
        if(null == p_buf)
            return false;
        // The image test comes before the ZIP reader, so image bytes are never parsed as an
        // archive.
        if(P_isImage(p_buf))
        {
            // The caller's array is kept, not copied.
            m_Single = p_buf;
            return true;
        }
        try
        {
            using(ZipArchive zip = new ZipArchive(new MemoryStream(p_buf), ZipArchiveMode.Read))
            {
                foreach(ZipArchiveEntry e in zip.Entries)
                {
                    MemoryStream ms = new MemoryStream();
                    using(Stream s = e.Open())
                    {
                        s.CopyTo(ms);
                    }
                    // A repeated name (ignoring case) keeps the last entry. Folder entries give
                    // empty arrays.
                    m_Dict_File[e.FullName] = ms.ToArray();
                }
            }
        }
        catch(InvalidDataException)
        {
            return false;
        }
        return true;
    }

    // The bytes of the file p_name; null if the package has no such file.
    public byte[] extractToMemory(string p_name)
    {
        // A bare image answers every name and is never null.
        if(null != m_Single)
            return m_Single;
        byte[] ret;
        m_Dict_File.TryGetValue(p_name, out ret);
        return ret;
    }

    // PNG: 89 'P' 'N' 'G'; JPEG: FF D8 FF.
    private static bool P_isImage(byte[] p_buf)
    {
        if(p_buf.Length >= 4 && 0x89 == p_buf[0] && 'P' == p_buf[1] && 'N' == p_buf[2] && 'G' == p_buf[3])
            return true;
        return p_buf.Length >= 3 && 0xFF == p_buf[0] && 0xD8 == p_buf[1] && 0xFF == p_buf[2];
    }
}

}
