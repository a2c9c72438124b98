/*
 * Creates a Windows desktop shortcut to a given path by generating a small VBScript, writing it to
 * a fixed file under the persistent data path, and launching it. Create runs the three steps in
 * order. The script text is built with the target path and the current working directory escaped
 * as VBScript string literals. It is saved as UTF-16 with a byte-order mark so the non-ASCII
 * shortcut name survives, and it is started only if the file exists.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class ShortCut
{
    public void Create(string path)
    {
        string content = CreateVBS(path);
        WriteToTemp(content);
        RunProcess();
    }

    private string CreateVBS(string targetPath)
    {
        string content = string.Empty;
        content += "set WshShell = WScript.CreateObject(\"WScript.Shell\")\r\n";
        content += "strDesktop = WshShell.SpecialFolders(\"Desktop\")\r\n";
        // The shortcut file name is fixed, so each run overwrites the same link on the desktop
        // rather than adding a new one.
        content += "set oShellLink = WshShell.CreateShortcut(strDesktop & \"\\御星猎人.lnk\")\r\n";
        content += "oShellLink.TargetPath = \"" + EscapeVbsString(targetPath) + "\"\r\n";
        content += "oShellLink.WindowStyle = 1\r\n";
        content += "oShellLink.Description = \"御星猎人\"\r\n";
        content += "oShellLink.WorkingDirectory = \"" + EscapeVbsString(System.Environment.CurrentDirectory) + "\"\r\n";
        content += "oShellLink.Save";
        return content;
    }

    /// <summary>
    /// VBScript string literals escape a quote by doubling it, and a line break would end the
    /// statement. For example, a"b becomes a""b, and embedded CR or LF characters are removed. Null
    /// or empty input is returned unchanged.
    /// </summary>
    private static string EscapeVbsString(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        return value.Replace("\"", "\"\"").Replace("\r", string.Empty).Replace("\n", string.Empty);
    }

    private void WriteToTemp(string vbs)
    {
        if (!string.IsNullOrEmpty(vbs))
        {
            using (FileStream fileStream = new FileStream(Application.persistentDataPath + "/temp.vbs", FileMode.Create, FileAccess.Write))
            {
                try
                {
                    // UnicodeEncoding with no arguments is little-endian UTF-16. Its preamble is
                    // written first so the script host reads the file as Unicode.
                    UnicodeEncoding uniEncoding = new UnicodeEncoding();
                    byte[] tmp = uniEncoding.GetBytes(vbs);
                    byte[] bom = uniEncoding.GetPreamble();
                    fileStream.Write(bom, 0, bom.Length);
                    fileStream.Write(tmp, 0, tmp.Length);
                    fileStream.Flush();
                    fileStream.Close();
                }
                catch (Exception)
                {
                    Debug.LogError("写入临时文件时出现错误");
                }
            }
        }
    }

    private void RunProcess()
    {
        // This path must match the one used in WriteToTemp, because the two methods share the file
        // only through this name.
        string vbsPath = Application.persistentDataPath + "/temp.vbs";
        if (File.Exists(vbsPath))
        {
            System.Diagnostics.Process.Start(vbsPath);
        }
    }
}
