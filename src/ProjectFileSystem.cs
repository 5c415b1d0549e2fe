/*
 * Stores project files as PlayerPrefs entries and keeps a registry of their names in one
 * pipe-delimited PlayerPrefs string. Write encodes the text as UTF-8, compresses it with CLZF2 and
 * stores it as Base64. Read reverses those steps, or fetches a template from TemplateFilesManager
 * instead. The registry string has the form "|a|b|", so DestroyProjectFile and RenameProjectFile
 * can match a whole name by enclosing it in pipes. GenerateValidName avoids clashes, ignoring
 * case, by giving the wanted name the next free trailing number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class ProjectFileSystem
{
    /// <summary>
    /// Matches the run of digits, possibly empty, that is followed only by whitespace up to the
    /// end. For example, "House 12" yields "12" at index 6, and "House" yields an empty match.
    /// </summary>
    private static Regex mc_oRegexRemoveIndex = new Regex(@"\d*(?=\s*$)");
    /// <summary>
    /// PlayerPrefs key of the registry string that lists project file names.
    /// </summary>
    private static string mc_oProjectFilePaths_PlayerPrefsKey = "ProjectFilePaths";
    
    public static string Read(string a_oFileName, bool a_bTemplate)
    {
        if (a_bTemplate)
            return TemplateFilesManager.Instance.GetTemplateFile(a_oFileName);

        // Undoes Write's steps in reverse order: Base64 decode, decompress, then UTF-8 decode.
        byte[] t_abProject = Convert.FromBase64String(PlayerPrefs.GetString(a_oFileName));
        byte[] t_abDecompressedProject = CLZF2.Decompress(t_abProject);
        string t_oLoadedProject = Encoding.UTF8.GetString(t_abDecompressedProject);

        return t_oLoadedProject;
    }

    public static string Import(string a_oSourcePath)
    {
        // Imported text gets a fresh GUID-based name, so it does not replace an existing
        // registered entry.
        string t_oProjectFileName = GenerateUniqueFileName();
        Write(t_oProjectFileName, File.ReadAllText(a_oSourcePath));
        return t_oProjectFileName;
    }

    public static void Write(string a_oFileName, string a_oText, string a_oPathOverride = "")
    {
        // Registers the name first, so the stored file shows up in GetAllProjectFilePaths.
        CreateProjectFileAtPath(a_oFileName);

        byte[] t_abText = Encoding.UTF8.GetBytes(a_oText);
        byte[] t_abCompressedText = CLZF2.Compress(t_abText);
        string t_oEncodedText = Convert.ToBase64String(t_abCompressedText);
        PlayerPrefs.SetString(a_oFileName, t_oEncodedText);
    }

    public static string[] GetAllProjectFilePaths()
    {
        string[] t_oProjectFilePathsArray;

        string t_oProjectFilePathsString = PlayerPrefs.GetString(mc_oProjectFilePaths_PlayerPrefsKey);
        if (t_oProjectFilePathsString == string.Empty)
        {
            t_oProjectFilePathsArray = new string[0];
        }
        else
        {
            // Trimming the outer pipes before splitting avoids empty items, e.g. "|b|a|" becomes
            // ["a","b"] after sorting.
            t_oProjectFilePathsArray = t_oProjectFilePathsString.TrimStart(new char[] { '|' }).TrimEnd(new char[] { '|' }).Split('|');
            Array.Sort(t_oProjectFilePathsArray);
        }

        return t_oProjectFilePathsArray;
    }

    public static string GenerateUniqueFileName()
    {
        // The GUID still goes through GenerateValidName, which renames it only if that name is
        // already registered.
        return GenerateValidName(Guid.NewGuid().ToString(), new List<string>(GetAllProjectFilePaths()));
    }

    /// <summary>
    /// Returns a_oWantedName unless it equals an existing name ignoring case. On a clash, the
    /// trailing number is replaced with one more than the highest number among names sharing the
    /// same base. Example: wanting "House" with names "house" and "House 3" gives "House 4", since
    /// "house" counts as index 0.
    /// </summary>
    public static string GenerateValidName(string a_oWantedName, List<string> a_oNames)
    {
        List<string> t_oLowerCaseNames = new List<string>();
        foreach (string t_oName in a_oNames)
        {
            t_oLowerCaseNames.Add(t_oName.ToLowerInvariant());
        }

        // Trailing spaces are dropped before comparing, and an empty name falls back to "Project
        // 1", which is itself checked for clashes.
        a_oWantedName = a_oWantedName.TrimEnd(' ');
        if (a_oWantedName == string.Empty)
            a_oWantedName = "Project 1";
        string t_oWantedNameLowerCase = a_oWantedName.ToLowerInvariant();

        if (t_oLowerCaseNames.Contains(t_oWantedNameLowerCase))
        {
            string t_oFileNameWithoutIndex = SeparateFileNameFromIndex(a_oWantedName);
            string t_oFileNameWithoutIndexLowerCase = t_oFileNameWithoutIndex.ToLowerInvariant();

            // search name with highest index
            int t_iHighestIndex = -1;
            foreach (var t_oName in a_oNames)
            {
                string t_oNameWithoutIndex;
                int t_iNameIndex;
                SeparateFileNameFromIndex(t_oName, out t_oNameWithoutIndex, out t_iNameIndex);
                string t_oNameWithoutIndexLowerCase = t_oNameWithoutIndex.ToLowerInvariant();
                if (t_oNameWithoutIndexLowerCase == t_oFileNameWithoutIndexLowerCase)
                {
                    if (t_iNameIndex > t_iHighestIndex)
                    {
                        t_iHighestIndex = t_iNameIndex;
                    }
                }
            }

            // The name that matched above shares this base, so an index of 0 or more is expected
            // here.
            if (t_iHighestIndex < 0)
            {
                Debug.LogError("File name must have at least one occurence, so the index must be at least 0");
            }
            else
            {
                // highest index has been determined, we can change the index of the wanted file name
                int t_iNewIndex = t_iHighestIndex + 1;
                // The base keeps the wanted name's own casing, and a single space separates it
                // from the new number.
                a_oWantedName = t_oFileNameWithoutIndex + " " + t_iNewIndex;
            }
        }

        return a_oWantedName;
    }

    public static void DestroyProjectFile(string a_oFileName)
    {
        string t_oProjectFilePathsString = PlayerPrefs.GetString(mc_oProjectFilePaths_PlayerPrefsKey);
        // Enclosing the name in pipes matches only a whole entry, e.g. removing "a" from "|a|b|"
        // gives "|b|".
        string t_oNewProjectFilePathsString = t_oProjectFilePathsString.Replace("|" + a_oFileName + "|", "|");
        // Removing the last entry leaves a lone "|"; it is reset to empty, which
        // GetAllProjectFilePaths and CreateProjectFileAtPath treat as an empty registry.
        if (t_oNewProjectFilePathsString == "|")
        {
            // this means that there are no paths left, so we should replace the string with an empty one.
            t_oNewProjectFilePathsString = string.Empty;
        }

        PlayerPrefs.SetString(mc_oProjectFilePaths_PlayerPrefsKey, t_oNewProjectFilePathsString);
        PlayerPrefs.DeleteKey(a_oFileName);
    }

    private static void CreateProjectFileAtPath(string a_oProjectFilePath)
    {
        string t_oProjectFilePathsString = PlayerPrefs.GetString(mc_oProjectFilePaths_PlayerPrefsKey);
        string[] t_oProjectFilePathsArray = t_oProjectFilePathsString.Split('|');
        if (!t_oProjectFilePathsArray.Contains(a_oProjectFilePath))
        {
            // The first entry gets a leading pipe so that each name ends up enclosed, e.g. empty
            // plus "a" gives "|a|", and adding "b" gives "|a|b|".
            if (t_oProjectFilePathsString == string.Empty)
                t_oProjectFilePathsString = "|";

            t_oProjectFilePathsString += a_oProjectFilePath + "|";
            PlayerPrefs.SetString(mc_oProjectFilePaths_PlayerPrefsKey, t_oProjectFilePathsString);
        }
        else
        {
            // no need to do anything, separator strings are already there
        }
    }

    public static void RenameProjectFile(string a_oOldFileName, string a_oNewFileName)
    {
        // change project path string
        string t_oProjectFilePathsString = PlayerPrefs.GetString(mc_oProjectFilePaths_PlayerPrefsKey);
        // Replacing the pipe-enclosed old name keeps the new name at the same position in the
        // registry.
        string t_oNewProjectFilePathsString = t_oProjectFilePathsString.Replace("|" + a_oOldFileName + "|", "|" + a_oNewFileName + "|");
        PlayerPrefs.SetString(mc_oProjectFilePaths_PlayerPrefsKey, t_oNewProjectFilePathsString);

        // change project file
        PlayerPrefs.SetString(a_oNewFileName, PlayerPrefs.GetString(a_oOldFileName));
        // The content is copied before the old key is deleted; skipping the delete when both names
        // match keeps a rename to the same name from erasing the file.
        if (a_oNewFileName != a_oOldFileName)
            PlayerPrefs.DeleteKey(a_oOldFileName);
    }

    private static string SeparateFileNameFromIndex(string a_oIndexedFileName)
    {
        string t_oFileNameWithoutIndex;
        int t_iFileNameIndex;
        SeparateFileNameFromIndex(a_oIndexedFileName, out t_oFileNameWithoutIndex, out t_iFileNameIndex);
        return t_oFileNameWithoutIndex;
    }

    /// <summary>
    /// Splits a trailing number off a name: "House 12" gives "House" and 12, while "House" gives
    /// "House" and 0. Spaces before the number are trimmed from the base.
    /// </summary>
    private static void SeparateFileNameFromIndex(string a_oIndexedFileName, out string a_oFileNameWithoutIndex, out int a_iFileNameIndex)
    {
        Match t_oIndexMatch = mc_oRegexRemoveIndex.Match(a_oIndexedFileName);
        string t_oFormerFileNameIndexString = t_oIndexMatch.Value;
        if (t_oFormerFileNameIndexString == string.Empty)
        {
            a_oFileNameWithoutIndex = a_oIndexedFileName;
        }
        else
        {
            a_oFileNameWithoutIndex = a_oIndexedFileName.Substring(0, t_oIndexMatch.Index).TrimEnd(' ');
        }

        // An empty match or a number too large for int gives index 0.
        if (!int.TryParse(t_oFormerFileNameIndexString, out a_iFileNameIndex))
        {
            a_iFileNameIndex = 0;
        }
    }
}
