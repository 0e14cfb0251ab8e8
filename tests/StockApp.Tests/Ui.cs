using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StockApp.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread with a message loop, as the program runs its forms, with
    /// the relay stand-in listening where App.config points the client.
    /// </summary>
    static class Ui
    {
        private static Control marshal;
        private static HttpListener relay;

        static Ui()
        {
            relay = Relay.Program.Start(ConfigurationManager.AppSettings["RelayBaseAddress"]);
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyDatabase.db"));
            Database.CreateDatabaseIfNotExists();
            // The UI thread must not touch Ui's statics while this constructor runs.
            var ready = new ManualResetEvent(false);
            Control created = null;
            var thread = new Thread(() =>
            {
                created = new Control();
                IntPtr handle = created.Handle;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            marshal = created;
        }

        public static void Run(Func<Task> body)
        {
            Task task = null;
            marshal.Invoke((Action)(() => task = body()));
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs body with the relay stand-in stopped, as when the relay can't be reached.
        /// </summary>
        public static async Task WithoutRelay(Func<Task> body)
        {
            relay.Stop();
            try
            {
                await body();
            }
            finally
            {
                relay = Relay.Program.Start(ConfigurationManager.AppSettings["RelayBaseAddress"]);
            }
        }

        public static async Task Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(50);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>
        /// Waits for the next message box, presses its OK button and returns its caption.
        /// </summary>
        public static async Task<string> CloseBox()
        {
            Form box = null;
            await Until(() => (box = Open<Form>("MessageBoxForm")) != null);
            string caption = box.Text;
            box.Controls.OfType<Button>().First().PerformClick();
            await Until(() => Open<Form>("MessageBoxForm") == null);
            return caption;
        }

        public static T Open<T>(string typeName = null) where T : Form
            => Application.OpenForms.OfType<T>().LastOrDefault(f => typeName == null || f.GetType().Name == typeName);

        public static T Get<T>(object owner, string member)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            Type type = owner.GetType();
            object value = type.GetField(member, flags)?.GetValue(owner) ?? type.GetProperty(member, flags).GetValue(owner);
            return (T)value;
        }

        public static void Call(object owner, string method, params object[] args)
            => owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

        public static void Click(object owner, string button) => Get<Button>(owner, button).PerformClick();
    }
}
