using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace QUATELIX.Tests
{
    /// <summary>
    /// Databases made from the program's own script, and reflection on the forms' members.
    /// </summary>
    static class TestUtil
    {
        public static string CreateDb(string path = null)
        {
            path = path ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".s3db");
            File.Delete(path);
            using (SQLiteConnection conn = Open(path))
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUATELIX.sql")), conn))
            {
                cmd.ExecuteNonQuery();
            }
            return path;
        }

        public static SQLiteConnection Open(string path)
        {
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + path);
            conn.Open();
            return conn;
        }

        public static object Scalar(string path, string sql)
        {
            using (SQLiteConnection conn = Open(path))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Runs the action and returns how many SQLite connections it opened and left open.</summary>
        public static int LeftOpen(Action action)
        {
            HashSet<object> open = new HashSet<object>();
            SQLiteConnectionEventHandler changed = (s, e) =>
            {
                if (e.EventType == SQLiteConnectionEventType.Opened)
                    open.Add(s);
                else if (e.EventType == SQLiteConnectionEventType.Closed)
                    open.Remove(s);
            };
            SQLiteConnection.Changed += changed;
            try
            {
                action();
            }
            finally
            {
                SQLiteConnection.Changed -= changed;
            }
            return open.Count;
        }

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>The handles this process holds on the file, as /proc/self/fd lists them.</summary>
        public static int Handles(string path)
        {
            byte[] buffer = new byte[4096];
            return Directory.GetFiles("/proc/self/fd").Count(fd =>
            {
                int n = readlink(fd, buffer, buffer.Length);
                return n > 0 && Encoding.UTF8.GetString(buffer, 0, n) == path;
            });
        }

        public static T Get<T>(object target, string field)
        {
            return (T)Field(target, field).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
        }

        static FieldInfo Field(object target, string field)
        {
            for (Type t = target.GetType(); ; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                {
                    return fi;
                }
            }
        }

        /// <summary>Calls a handler such as btnFind_Click with a plain EventArgs.</summary>
        public static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Hands each form that opens from now on, once shown, to the next handler in turn. A
        /// MessageBox is a form too under Mono; MessageText reads its text.
        /// </summary>
        public static List<string> Expect(params Action<Form>[] handlers)
        {
            List<string> seenTexts = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!seen.Contains(f) && f.Visible)
                    {
                        seen.Add(f);
                        seenTexts.Add(f.Text + "|" + MessageText(f));
                        if (queue.Count > 0)
                        {
                            try
                            {
                                queue.Dequeue()(f);
                            }
                            catch (Exception exc)
                            {
                                // A failing handler closes its form, so the test goes on and fails.
                                seenTexts.Add("handler failed: " + exc);
                                f.Close();
                            }
                        }
                        if (queue.Count == 0)
                        {
                            timer.Stop();
                        }
                        break;
                    }
                }
            };
            timer.Start();
            return seenTexts;
        }

        /// <summary>Answers Mono's open or save file dialog with a path, as a user typing it would.</summary>
        public static void ChooseFile(FileDialog dialog, string path)
        {
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        }

        /// <summary>The message of a Mono MessageBox form, or null for another form.</summary>
        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi == null ? null : (string)fi.GetValue(f);
        }
    }
}
