/*
 * Abstract base that keeps a sanitized export base name and builds a numbered file path that
 * doesn't yet exist, for subclasses' Export to use. The setter turns spaces into underscores,
 * strips the other non-word characters, and ignores values that clean to empty. GetAutoFilename
 * picks the desktop, or persistentDataPath on mobile, then tries name-1, name-2 and so on with the
 * given extension.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class Exporter : MonoBehaviour
{
    private string _exportFilename = "pentagrama";

    public string ExportFilename
    {
        get
        {
            return _exportFilename;
        }
        set
        {
            string cleaned = Clean(value);
            if (cleaned != string.Empty)
            {
                _exportFilename = cleaned;
            }
        }
    }

    private string Clean(string value)
    {
        // Example: "my  song!" becomes "my_song!" here, then "my_song" after the next line.
        value = Regex.Replace(value, " +", "_");
        value = Regex.Replace(value, @"[^\w_]", string.Empty);

        return value;
    }

    public abstract void Export();

    protected string GetAutoFilename(string extension)
    {
        string folder;

        folder = !Application.isMobilePlatform ? System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) : Application.persistentDataPath;

        return GetAutoFilename(folder, extension);
    }

    private string GetAutoFilename(string folder, string extension)
    {
        for (int i = 1; i < 10000; i++)
        {
            string fullName = GetFullName(folder, ExportFilename + "-" + i, extension);
            if (!System.IO.File.Exists(fullName))
            {
                return fullName;
            }
        }

        // If the names numbered 1 through 9999 all exist, the bare base name is returned, with no
        // folder or extension.
        return ExportFilename;
    }

    private string GetFullName(string folder, string baseFilename, string extension)
    {
        return folder + "/" + baseFilename + "." + extension;
    }
}
