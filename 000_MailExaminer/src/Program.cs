using System;
using System.Windows.Forms;

namespace MailExaminer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
        }
    }
}
