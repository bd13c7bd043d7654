// Stand-in for Windows' explorer.exe, which WebHelper's preview buttons hand an address to. There
// is no browser to open here: it appends the address it was given to explorer.log in the working
// directory, so that a run can be checked.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        File.AppendAllText("explorer.log", string.Join(" ", args) + Environment.NewLine);
    }
}
