using System;

namespace ElectroTarget
{
    public static class Globals
    {
        // The folder where the app keeps its match databases.
        public static string adr = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
    }
}
