using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using NewPCLink;
using NewPCLink.General;
using Xunit;

namespace Tests
{
    // What the test classes share: the main program's fonts and texts, a copy of the built database opened as MainForm opens
    // it, SQL on a database file with its values as parameters, private fields and methods, and a click as the user makes it.
    static class Helpers
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        // The database the build makes beside the exe, copied beside the tests.
        public static readonly string Built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "veltavanData", "Result.teldalor_sql");

        // The font and the texts that MainForm loads at its start.
        public static void LoadFontAndTexts()
        {
            MainForm._FontLight = new FontFamily("Arial");
            MainForm.rm = new ResourceManager("NewPCLink.LocalResource.Teldalor", typeof(MainForm).Assembly);
        }

        // A copy of the built database in a folder of its own.
        public static string CopyOfBuilt()
        {
            string file = Path.Combine(Temp.Folder(), "Result.teldalor_sql");
            File.Copy(Built, file);
            return file;
        }

        // A DataBase on the given file, as if the file stood beside the exe, opened.
        public static DataBase OpenDatabase(string file)
        {
            DataBase db = new DataBase();
            typeof(DataBase).GetField("DB_Path", Any).SetValue(db, file);
            Assert.True(db.Open());
            return db;
        }

        // Runs the SQL on the database file; the values are its parameters @p0, @p1, ...
        public static void Sql(string file, string sql, params object[] values)
        {
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                var command = new SQLiteCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        // A field of the object or of one of its base classes, whatever its access.
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        // Calls a method of the object or of one of its base classes, whatever its access, with these arguments.
        public static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Any).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                    return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, method);
        }

        // A click on the control, as the user's click raises it.
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }
    }
}
