// The start: Excel loads the add-in, so this short program does Excel's part and no more. It creates the
// Excel stand-in, connects LormeTix.Connect to it as a COM add-in, hands the ribbon to the stand-in's
// window when the version is 12 or more, and runs the window. Usage: LormeTixStart.exe [version],
// 12.0 by default (ribbon), 11.0 for the classic menus and toolbar.
using System;
using System.Windows.Forms;
using Extensibility;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace LormeTixStart
{
    public static class Start
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Windows always has the user's Templates folder, where the add-in writes its previews.
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Templates));
            Excel.Application app = new Excel.Application();
            app.Version = args.Length > 0 ? args[0] : "12.0";
            LormeTix.Connect connect = new LormeTix.Connect();
            Office.COMAddIn addIn = new Office.COMAddIn(app, "LormeTix.Connect", "LormeTix", connect);
            Array custom = new object[0];
            connect.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, addIn, ref custom);
            addIn.SetConnected(true);

            ExcelStandIn.HostWindow window = new ExcelStandIn.HostWindow(app);
            if (double.Parse(app.Version, System.Globalization.CultureInfo.InvariantCulture) >= 12)
            {
                window.Shown += (s, e) => window.SetRibbon(connect.GetCustomUI("Microsoft.Excel.Workbook"), connect);
            }
            else
            {
                window.ShowCommandBars();
            }
            window.FormClosed += (s, e) =>
            {
                connect.OnBeginShutdown(ref custom);
                connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            };
            Application.Run(window);
        }
    }
}
