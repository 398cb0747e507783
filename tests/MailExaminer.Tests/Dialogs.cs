using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>Test helper: runs an action that opens modal dialogs, lets the test act on each (onOpen), records its texts and closes it.</summary>
public static class Dialogs
{
    public static List<string> CloseEach(Action action, Action<Form> onOpen = null)
    {
        List<string> seen = new List<string>();
        HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !handled.Contains(f) && f.Modal).ToList())
                {
                    handled.Add(form);
                    onOpen?.Invoke(form);
                    seen.Add(string.Join(" ", Texts(form)));
                    form.Close();
                }
            };
            timer.Start();
            action();
        }
        return seen;
    }

    static IEnumerable<string> Texts(Control control)
    {
        yield return control.Text;
        foreach (Control child in control.Controls)
            foreach (string text in Texts(child))
                yield return text;
    }
}
