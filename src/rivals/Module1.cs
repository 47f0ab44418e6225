/*
 * Starts the program: it fixes the culture, reads command-line switches into Global settings,
 * loads the configuration file, then runs Form1's message loop. The configuration is loaded only
 * after all switches are read, so an -i switch picks the file. A Win32Exception from the message
 * loop is counted and, if a log writer is open, written to it. Any other exception escapes Main.
 * The return value is 0 whenever Main returns.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

namespace rivals
{
    static partial class Module1
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            CultureInfo InvC = null;
            string kopt;
            string[] argv;
            int i;

            Win32Exception x = null;
            Exception e;
            int main_result = 0;

            // Enable visual styles for the forms

            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // Ensure fixed base for interoperability

            InvC = new CultureInfo("");
            // The empty name gives the invariant culture, so numbers are parsed and formatted the
            // same way on any machine.
            Application.CurrentCulture = InvC;

            //---Internal file name parsing

            Global.config = new Configuration();
            Global.inifilename = "rivals.ini";   // Default filenames
            argv = args;

            // Switches start with '-' or '/' in any case, and the value follows with no space. For
            // example, "-irun.ini" sets inifilename to "run.ini". A later switch of the same kind
            // overrides an earlier one.
            for (i = 0; i < argv.Length; ++i)
            {
                kopt = argv[i];
                if (kopt.StartsWith("-i", StringComparison.CurrentCultureIgnoreCase) ||
                    kopt.StartsWith("/i", StringComparison.CurrentCultureIgnoreCase))
                    Global.inifilename = String.Copy(kopt.Substring(2));

                if (kopt.StartsWith("-t", StringComparison.CurrentCultureIgnoreCase) ||
                    kopt.StartsWith("/t", StringComparison.CurrentCultureIgnoreCase))
                    Global.tskfilename = String.Copy(kopt.Substring(2));

                if (kopt.StartsWith("-r", StringComparison.CurrentCultureIgnoreCase) ||
                    kopt.StartsWith("/r", StringComparison.CurrentCultureIgnoreCase))
                    Global.runfilename = String.Copy(kopt.Substring(2));

                if (kopt.StartsWith("-o", StringComparison.CurrentCultureIgnoreCase) ||
                    kopt.StartsWith("/o", StringComparison.CurrentCultureIgnoreCase))
                    Global.outfilename = String.Copy(kopt.Substring(2));

                // -a and -j must match the whole argument, unlike the prefix switches above.
                if (String.Compare(kopt, "-a", true) == 0 ||
                    String.Compare(kopt, "/a", true) == 0)
                    Global.append = true;

                if (String.Compare(kopt, "-j", true) == 0 ||
                    String.Compare(kopt, "/j", true) == 0 ||
                    String.Compare(kopt, "--j", true) == 0)
                    Global.markjob = false;
            }

            Global.LoadConfiguration(Global.inifilename);
            
            // Run the Main Program Interface

            try
            {
                Application.Run(new Form1());
            }
            catch (Win32Exception e1)
            {
                x = e1;
                Global.W32excount = Global.W32excount + 1;
                // If no log writer is open, the exception is only counted and the program still
                // returns normally.
                if (Global.wlog != null)
                {
                    Global.wlog.WriteLine("Win32Exception #{0} raised",Global.W32excount); 
                    Global.wlog.WriteLine(x.Message);
                    Global.wlog.WriteLine("ErrorCode: {0}", x.ErrorCode);
                    Global.wlog.WriteLine("NativeErrorCode: {0}", x.NativeErrorCode);
                    Global.wlog.WriteLine(x.StackTrace);
                    Global.wlog.WriteLine(x.Source);
                    e = x.GetBaseException();
                    Global.wlog.WriteLine(e.Message);
                    Global.wlog.Flush();
                }
            }       
            
            return main_result;
        }
    }
}
