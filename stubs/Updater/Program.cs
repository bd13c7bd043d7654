// Stand-in for the product's Updater.exe, which WebHelper starts when a newer version is chosen.
// There is no update to fetch here: it appends a line saying that an update was started to
// updater.log in the working directory, so that a run can be checked.
using System;
using System.IO;

static class Program
{
    static void Main()
    {
        File.AppendAllText("updater.log", "update started " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine);
    }
}
