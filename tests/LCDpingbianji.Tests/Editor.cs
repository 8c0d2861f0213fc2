using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalriNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LCDpingbianji.Tests
{
    /// <summary>
    /// Starts the editor the way Program.Main does (a Form1, shown, so that Form1_Load runs) and
    /// reaches its private controls and handlers, and answers the modal dialogs it opens.
    /// </summary>
    static class Editor
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static Editor()
        {
            // An exception in a handler fails the test instead of opening Mono's error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        /// <summary>A first start: the editor's data folders (datapath, tempsavefloder) are emptied.</summary>
        public static void Fresh()
        {
            foreach (string dir in new[] { "/CalriNia", "/tempsave" })
            {
                if (!Directory.Exists(dir)) continue;
                foreach (string sub in Directory.GetDirectories(dir)) Directory.Delete(sub, true);
                foreach (string file in Directory.GetFiles(dir)) File.Delete(file);
            }
        }

        /// <summary>
        /// Starts the program. The program's static fields are set back to their initial values
        /// first, as a new process would have them. No panel is there unless the test starts one.
        /// </summary>
        public static Form1 Start()
        {
            if (Environment.GetEnvironmentVariable("LCDHID_DIR") == null)
                Environment.SetEnvironmentVariable("LCDHID_DIR", Path.Combine(Path.GetTempPath(), "lcdhid-none"));
            foreach (Type type in typeof(Form1).Assembly.GetTypes())
                if (type.TypeInitializer != null && !type.IsGenericTypeDefinition)
                    type.TypeInitializer.Invoke(null, null);
            Form1 form = new Form1();
            form.Show();
            Pump(300);
            return form;
        }

        /// <summary>Ends the program without its closing questions.</summary>
        public static void Stop(Form1 form)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f != form) f.Dispose();
            form.Dispose();
            Pump(50);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>A field of the target, also a private one of a base class.</summary>
        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, All) == null) type = type.BaseType;
            return (T)type.GetField(name, All).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethods(All).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Clicks a menu item of the form, as the user does.</summary>
        public static void Click(object form, string item)
        {
            Get<ToolStripItem>(form, item).PerformClick();
            Pump(50);
        }

        /// <summary>
        /// Answers the next dialog of type T that the editor shows: act gets it while it is
        /// shown modally and closes it, e.g. by pressing one of its buttons.
        /// </summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Stop();
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
        }

        /// <summary>Presses a button of a dialog by its field name, e.g. button_yes.</summary>
        public static void Press(Form dialog, string button)
        {
            Get<Button>(dialog, button).PerformClick();
        }

        public static MouseEventArgs Left(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        /// <summary>
        /// Drags a library template so that its top-left lands at `at` on the canvas, and returns
        /// the last button placed.
        /// </summary>
        public static Panel Drop(Form1 form, Control template, Point at)
        {
            Panel lcd = Get<Panel>(form, "panel_LCD");
            Call(form, "PIC_MyMouseDown", template, Left(5, 5));
            Cursor.Position = lcd.PointToScreen(new Point(at.X + 5, at.Y + 5));
            Pump(50);
            Call(form, "PIC_MyMouseUp", template, Left(5, 5));
            Pump(300);
            return (Panel)lcd.Controls["lcdbutton" + contorl.countlcdbutton()];
        }

        /// <summary>Opens a context menu on a control, as a right click does, and returns one of its items.</summary>
        public static ToolStripItem MenuItem(Form1 form, string strip, Control source, string item)
        {
            var menu = Get<ContextMenuStrip>(form, strip);
            // Mono sets SourceControl only when the control itself opens its menu.
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(menu, new object[] { source });
            menu.Show(source, new Point(2, 2));
            Pump(50);
            return Get<ToolStripItem>(form, item);
        }

        /// <summary>Opens a context menu on a control and clicks one of its items.</summary>
        public static void Menu(Form1 form, string strip, Control source, string item)
        {
            MenuItem(form, strip, source, item).PerformClick();
            Get<ContextMenuStrip>(form, strip).Close();
            Pump(300);
        }
    }

    /// <summary>
    /// Answers every message box while it lives and keeps their texts: OK where there is
    /// one, otherwise the button that `choose` names for the text.
    /// </summary>
    sealed class Boxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly Timer timer = new Timer { Interval = 50 };

        public Boxes(Func<string, string> choose = null)
        {
            timer.Tick += (s, e) =>
            {
                foreach (selfmessagebox box in Application.OpenForms.OfType<selfmessagebox>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(box);
                    string text = Editor.Get<Label>(box, "label_wenben").Text;
                    Texts.Add(text);
                    string button = Editor.Get<Button>(box, "button_ok").Visible || choose == null ? "button_ok" : choose(text);
                    // A question that the test did not expect is answered No, so that the test
                    // fails on the texts instead of waiting for ever.
                    Editor.Press(box, Editor.Get<Button>(box, button).Visible ? button : "button_no");
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
