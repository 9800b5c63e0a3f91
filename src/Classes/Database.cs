/*
 * Stores rows of one type in one SQLite file per folder kind, at Globals.adr, then the folder,
 * then a file named from the "my_time" preference with the folder as its extension. Each subclass
 * fixes the row type and the folder. createDatabase must run before inserts, because it makes the
 * directory and the table. Every call opens and closes its own connection and reads the preference
 * again, so changing "my_time" moves every later call to another file.
 */
using System.Collections.Generic;
using System.IO;
using SQLite;
using Xamarin.Essentials;

namespace ElectroTarget
{
    // One SQLite file per match: Globals.adr/FOLDER/(Preferences "my_time").FOLDER
    public class Database<T> where T : new()
    {
        private readonly string folder;

        protected Database(string folder)
        {
            this.folder = folder;
        }

        private string FolderPath => Path.Combine(Globals.adr, folder);

        /// <summary>
        /// Worked example: folder "Rifle" with "my_time" set to "A" gives adr/Rifle/A.Rifle, and
        /// with no preference set it gives adr/Rifle/default_value.Rifle.
        /// </summary>
        private string DbPath => Path.Combine(FolderPath, Preferences.Get("my_time", "default_value") + "." + folder);

        public void createDatabase()
        {
            Directory.CreateDirectory(FolderPath);
            using (var connection = new SQLiteConnection(DbPath))
            {
                // sqlite-net names the table after the type unless it is mapped otherwise, and
                // selectTable's hand-written query depends on that name.
                connection.CreateTable<T>();
            }
        }

        public void insertIntoTable(T row)
        {
            using (var connection = new SQLiteConnection(DbPath))
            {
                connection.Insert(row);
            }
        }

        // Every row in Id order; null when SQLite fails (no folder or no table yet).
        public List<T> selectTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(DbPath))
                {
                    // T needs an Id column, or this query fails.
                    return connection.Query<T>("SELECT * FROM " + typeof(T).Name + " ORDER BY Id");
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }
    }

    // The rifle screens' shots.
    public class Database : Database<Zaldator>
    {
        public Database() : base("Rifle") { }
    }

    // The pistol screens' shots.
    public class Database1 : Database<Dortavan>
    {
        public Database1() : base("Pistol") { }
    }
}
