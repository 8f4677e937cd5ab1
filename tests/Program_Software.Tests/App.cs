using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Program_Software;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program_Software.Tests
{
    /// <summary>Form1 as Program.Main creates it, shown on one shared UI thread, with what a person would do.</summary>
    public sealed class App : IDisposable
    {
        /// <summary>
        /// This is one UI thread shared by every test, started once and never stopped. Running one
        /// test at a time (see the assembly attribute) keeps two Apps off it.
        /// </summary>
        static Control pump;
        CultureInfo before;

        public Form1 Form { get; private set; }

        /// <param name="culture">The system's culture, as Form1_Load finds it (null: as it is).</param>
        public App(string culture = null)
        {
            if (pump == null)
            {
                // The pump's handle is created on the new thread, so Invoke and BeginInvoke
                // marshal there. Run must not be called until ready is set.
                var ready = new ManualResetEventSlim();
                var t = new Thread(() =>
                {
                    pump = new Control();
                    pump.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                // WinForms needs a single-threaded apartment for parts such as the file dialogs.
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                ready.Wait();
            }
            Run(() =>
            {
                // The culture is saved on the shared thread and put back in Dispose, so one test's
                // culture does not reach the next.
                before = Thread.CurrentThread.CurrentCulture;
                if (culture != null) Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                Form = new Form1();
                Form.Show();
            });
        }

        public void Run(Action action) => pump.Invoke(action);
        public T Run<T>(Func<T> f) => (T)pump.Invoke(f);
        /// <summary>For a click that opens a modal dialog: it returns at once.</summary>
        public void Post(Action action) => pump.BeginInvoke(action);

        public T Get<T>(string name) where T : Control => Run(() => (T)Form.Controls.Find(name, true).Single());
        public string Text(string name) => Run(() => Form.Controls.Find(name, true).Single().Text);
        public void Click(string name) => Run(() => Shown<Button>(name).PerformClick());
        public void PostClick(string name) => Post(() => Shown<Button>(name).PerformClick());

        /// <summary>Brings the control's tab to the front, as a person does before using it (a hidden button does not click).</summary>
        T Shown<T>(string name) where T : Control
        {
            var control = (T)Form.Controls.Find(name, true).Single();
            // Walks up every parent, so a control inside nested tabs gets each enclosing tab
            // selected.
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            return control;
        }
        public void SetText(string name, string text) => Run(() => Form.Controls.Find(name, true).Single().Text = text);

        public T Field<T>(string name) => Run(() => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));

        public static void WaitUntil(Func<bool> condition, int seconds = 20, string what = "condition")
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // This polls on the caller's thread every 50 ms. Calling it on the UI thread would
                // stop the loop the condition waits on.
                if (DateTime.Now > end) throw new TimeoutException("Timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for an open form other than Form1 that matches, on the UI thread.</summary>
        public Form WaitForm(Func<Form, bool> match, int seconds = 20)
        {
            Form found = null;
            // The match runs on the UI thread. The found form is handed out through the assignment
            // inside the lambda.
            WaitUntil(() => (found = Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && match(f)))) != null, seconds, "a dialog");
            return found;
        }

        /// <summary>Waits for a message box, presses the button with that text and returns the message.</summary>
        public string Answer(string button = "OK", int seconds = 20)
        {
            // The box is found by type name and by the private field msgbox_text. Both break if
            // the WinForms implementation renames them.
            var box = WaitForm(f => f.GetType().Name == "MessageBoxForm", seconds);
            string text = Run(() =>
            {
                // The mnemonic '&' is stripped so that "OK" matches "&OK".
                box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            });
            WaitClosed(box);
            return text;
        }

        /// <summary>A pressed dialog takes a moment to go: until then it must not be taken for the next one.</summary>
        void WaitClosed(Form dialog) => WaitUntil(() => Run(() => !dialog.Visible || !Application.OpenForms.Cast<Form>().Contains(dialog)), 10, "the dialog to close");

        /// <summary>Waits for the file dialog, types the full path as the file name and presses Open or Save.</summary>
        public void AnswerFileDialog(string path)
        {
            var dialog = WaitForm(f => f.GetType().Name == "DialogForm");
            Run(() =>
            {
                var all = All(dialog).ToList();
                // The exact type skips ComboBox subclasses. The second plain ComboBox in control
                // order is taken to be the file-name box.
                all.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
                all.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
            WaitClosed(dialog);
        }

        /// <summary>A double click on a grid cell, raised by the grid as a person's double click is.</summary>
        public void PostDoubleClick(string grid, int column, int row) => PostCellEvent(grid, "OnCellDoubleClick", column, row);

        public void PostCellEvent(string grid, string raise, int column, int row)
        {
            // This calls the protected raiser by reflection so that handlers on CellDoubleClick
            // run. It is posted because a handler may open a modal dialog.
            Post(() => typeof(DataGridView).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<DataGridView>(grid), new object[] { new DataGridViewCellEventArgs(column, row) }));
        }

        /// <summary>Fills a dialog's boxes by name and presses one of its buttons.</summary>
        public void Fill(Form dialog, string button, params string[] nameValues)
        {
            Run(() =>
            {
                // Names and values alternate. An odd count throws on the last name.
                for (int i = 0; i < nameValues.Length; i += 2)
                    dialog.Controls.Find(nameValues[i], true).Single().Text = nameValues[i + 1];
            });
            // Posted, since the button may close this dialog or open a modal one.
            Post(() => ((Button)dialog.Controls.Find(button, true).Single()).PerformClick());
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var d in All(c)) yield return d;
            }
        }

        public void Dispose()
        {
            Run(() =>
            {
                // ToList first, because closing a form changes OpenForms while it is being
                // iterated.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList()) f.Close();
                Form.Close();
                Form.Dispose();
                Thread.CurrentThread.CurrentCulture = before;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = before;
            });
        }
    }
}
