// Stand-in for a native share sheet: prints the files and text it is asked to share.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string text = string.Empty;

    public NativeShare AddFile(string filePath)
    {
        files.Add(filePath);
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        string line = "Share [" + string.Join(", ", files) + "] " + text;
        Debug.Log("[NativeShare] " + line);
    }
}
