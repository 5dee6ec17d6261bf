// The stand-in host: does Android's part for SymeLio and no more. It starts the UI thread, creates the
// activity marked MainLauncher, runs OnCreate/OnStart/OnResume, then reads commands from standard input
// (one a line) and after each prints what changed on the screen.
//   Host [--device tv|tablet|phone] [--data <folder>]
// Commands: click <viewId> | key <Keycode> | back | select <viewId> <position> | type <viewId> <text>
//   | tap <css selector> | fill <css selector> <text> (a field or select of the page; a checkbox takes on/off)
//   | open <url> | js <object>.<method> <args> or (<args>) | dialog <button text|item|cancel> | screen
//   | wait <seconds> | quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

static class Program
{
    static Activity activity;
    static readonly List<string> shown = new List<string>();
    static int screens;

    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--device") Android.Util.DeviceProfile.Current = Android.Util.DeviceProfile.Named(args[i + 1]);
            else if (args[i] == "--data") DataFolder.Path = Path.GetFullPath(args[i + 1]);
            else { Console.Error.WriteLine("usage: Host [--device tv|tablet|phone] [--data <folder>]"); return 2; }
        }
        activity = ActivityThread.Launch(typeof(SymeLio.MainActivity).Assembly);
        Settle();
        // Changes that come later (pages loaded, timers) are printed once the app is idle again.
        new Thread(() => { for (;;) { Thread.Sleep(250); if (ActivityThread.Looper.IsIdle) Print(); } }) { IsBackground = true }.Start();
        string line;
        while (!activity.IsFinishing && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            if (line == "quit") break;
            var cmd = line.Split(' ', 2);
            var arg = cmd.Length > 1 ? cmd[1].Trim() : "";
            try
            {
                if (cmd[0] == "wait") Thread.Sleep((int)(double.Parse(arg) * 1000));
                else if (!Run(cmd[0], arg)) Console.WriteLine("? commands: click key back select type tap fill js open dialog screen wait quit");
            }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
            Settle();
        }
        ActivityThread.Stop(activity);
        Console.WriteLine(activity.IsFinishing ? "[finished]" : "[stopped]");
        return 0;
    }

    static bool Run(string cmd, string arg)
    {
        switch (cmd)
        {
            case "click": Ui(() => { var v = ViewNamed(arg); Touch(v, MotionEventActions.Down); Touch(v, MotionEventActions.Up); }); return true;
            case "key": Ui(() => ActivityThread.PressKey(activity, Enum.Parse<Keycode>(arg, true))); return true;
            case "back": Ui(() => ActivityThread.PressKey(activity, Keycode.Back)); return true;
            case "select":
                var (id, pos) = (arg.Split(' ')[0], int.Parse(arg.Split(' ')[1]));
                Ui(() =>
                {
                    var v = ViewNamed(id);
                    if (v is Spinner s) s.SetSelection(pos);
                    else ((ListView)v).PerformItemClick(pos);
                });
                return true;
            case "type":
                var parts = arg.Split(' ', 2);
                Ui(() =>
                {
                    var field = (EditText)ViewNamed(parts[0]);
                    field.RequestFocus();
                    field.Text = parts.Length > 1 ? parts[1] : "";
                    field.OnEditorAction(ImeAction.Done);
                });
                return true;
            case "dialog":
                Ui(() =>
                {
                    if (AlertDialog.Showing.Count == 0) throw new InvalidOperationException("no dialog shows");
                    if (!AlertDialog.Showing.Last().Answer(arg)) throw new InvalidOperationException("the dialog has no " + arg);
                });
                return true;
            case "tap":
                if (!WebView().TapAsync(arg).Result) Console.WriteLine("! no element " + arg);
                return true;
            case "js":
                // The call's name runs up to the first character that can't be in it; its arguments may come in
                // parentheses, as a page writes them, or bare after it.
                var name = new string(arg.TakeWhile(c => char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '$').ToArray());
                var rest = arg.Substring(name.Length).Trim();
                Console.WriteLine("= " + WebView().EvaluateAsync("window." + name + (rest.StartsWith("(") ? rest : "(" + rest + ")")).Result);
                return true;
            case "fill":
                var (css, text) = (Json(arg.Split(' ', 2)[0]), Json(arg.Contains(' ') ? arg.Split(' ', 2)[1] : ""));
                Console.WriteLine("= " + WebView().EvaluateAsync("(function(e,v){if(!e)return false;e.focus();if(e.type=='checkbox')e.checked=v=='on';else e.value=v;"
                    + "e.dispatchEvent(new Event('change'));return e.type=='checkbox'?e.checked:e.value;})(document.querySelector(" + css + ")," + text + ")").Result);
                return true;
            case "open":
                WebView().EvaluateAsync("window.location.href = " + System.Text.Json.JsonSerializer.Serialize(arg)).Wait();
                return true;
            case "screen":
                Screen();
                return true;
        }
        return false;
    }

    static string Json(string text) => System.Text.Json.JsonSerializer.Serialize(text);

    static void Ui(Action action) => ActivityThread.Looper.Send(action);

    static void Touch(View v, MotionEventActions action) =>
        v.DispatchTouchEvent(MotionEvent.Obtain(0, 0, action, 0, 0, 1, 1, 0, 1, 1, 0, 0));

    static string Name(View v) => activity.Resources.Table.IdName(v.Id);

    static View ViewNamed(string name) =>
        activity.Views().LastOrDefault(v => v.IsShown && Name(v) == name) ?? throw new InvalidOperationException("no view " + name + " shows");

    // The WebView the user sees: the focused one, else the last one that shows (a popup's comes last).
    static WebView WebView() =>
        Get(() => activity.CurrentFocus as WebView ?? activity.Views().OfType<WebView>().LastOrDefault(w => w.IsShown))
        ?? throw new InvalidOperationException("no WebView shows");

    static T Get<T>(Func<T> func)
    {
        T result = default;
        Ui(() => result = func());
        return result;
    }

    // Waits for the app to be idle, then prints what changed.
    static void Settle()
    {
        ActivityThread.WaitIdle();
        Print();
    }

    // Prints the lines of the screen that went (-) and came (+).
    static void Print()
    {
        lock (shown)
        {
            var now = Get(Describe);
            foreach (var gone in shown.Except(now)) Console.WriteLine("- " + gone);
            foreach (var came in now.Except(shown)) Console.WriteLine("+ " + came);
            shown.Clear();
            shown.AddRange(now);
        }
    }

    // The views that show (those with an id), the popups and dialogs, the focus and each WebView's page.
    static List<string> Describe()
    {
        var lines = new List<string>();
        foreach (var v in activity.Views().Where(v => v.IsShown && v.Id != 0))
        {
            var line = Name(v) + " " + v.GetType().Name;
            if (v is TextView t && t.Text != "") line += " \"" + t.Text + "\"";
            if (v is Spinner s) line += " [" + s.SelectedItemPosition + "] " + s.SelectedItem;
            if (v is ListView l && l.Adapter != null) line += " " + string.Join(" | ", l.Adapter.Items.Select((x, i) => i + ":" + x));
            if (v is WebView w) line += " \"" + w.Title + "\" " + w.Url;
            if (v.Alpha != 1f) line += " alpha " + v.Alpha;
            if (v.LayoutParameters is ViewGroup.MarginLayoutParams m && (m.Width > 0 || m.Height > 0 || m.LeftMargin != 0 || m.TopMargin != 0))
                line += " " + m.Width + "x" + m.Height + " at " + m.LeftMargin + "," + m.TopMargin;
            lines.Add(line);
        }
        foreach (var p in PopupWindow.Showing) lines.Add("[popup] " + p.ContentView.Layout);
        foreach (var d in AlertDialog.Showing) lines.Add(d.Describe().Split('\n')[0]);
        if (activity.CurrentFocus != null) lines.Add("[focus] " + (Name(activity.CurrentFocus) ?? activity.CurrentFocus.GetType().Name));
        return lines;
    }

    // Prints the whole screen and writes each WebView's live DOM to a file in the data folder.
    static void Screen()
    {
        foreach (var line in Get(Describe)) Console.WriteLine("  " + line);
        foreach (var w in Get(() => activity.Views().OfType<WebView>().Where(v => v.IsShown).ToList()))
        {
            var file = Path.Combine(DataFolder.Path, "screen-" + ++screens + "-" + Name(w) + ".html");
            Directory.CreateDirectory(DataFolder.Path);
            w.DumpDomAsync(file).Wait();
            Console.WriteLine("  " + Name(w) + " DOM: " + file);
        }
    }
}
