using System.IO;
using System.Text;
using UnityEngine;

namespace QUALARA{

public class File_QUALARA
{
    // Writes p_sb to the file p_name in the Unity project folder (the folder that holds Assets): debug dumps.
    public static void Save(string p_name, StringBuilder p_sb)
    {
        // ".." steps from Assets up to its parent. An existing file is overwritten.
        File.WriteAllText(Path.Combine(Application.dataPath, "..", p_name), p_sb.ToString());
    }
}

}
