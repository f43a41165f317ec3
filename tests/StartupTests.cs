/*
 * Connects the add-in to an Excel application object of a chosen version, using the same call the
 * host makes. For version 11.0 it checks that the classic menu and toolbar are built, that their
 * buttons have captions and click handlers, and that shutdown removes them. Start is also used by
 * the other test classes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Extensibility;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace LormeTix.Tests
{
    public class StartupTests
    {
        /// <summary>Connects the add-in to a new Excel stand-in of the given version, as the start program does.</summary>
        public static Connect Start(string version)
        {
            Excel.Application app = new Excel.Application();
            app.Version = version;
            Connect connect = new Connect();
            // OnConnection takes the custom array by reference, so an empty array is passed.
            Array custom = new object[0];
            connect.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, new Office.COMAddIn(app, "LormeTix.Connect", "LormeTix", connect), ref custom);
            return connect;
        }

        /// <summary>
        /// Walks popups recursively and returns only buttons at any depth. Other control kinds are
        /// skipped.
        /// </summary>
        private static List<Office.CommandBarButton> Buttons(Office.CommandBarControls controls)
        {
            List<Office.CommandBarButton> buttons = new List<Office.CommandBarButton>();
            foreach (Office.CommandBarControl control in controls)
            {
                if (control is Office.CommandBarPopup)
                {
                    buttons.AddRange(Buttons(((Office.CommandBarPopup)control).Controls));
                }
                else if (control is Office.CommandBarButton)
                {
                    buttons.Add((Office.CommandBarButton)control);
                }
            }
            return buttons;
        }

        [Fact]
        public void ClassicMenuAndToolbarAreBuiltWiredAndRemoved()
        {
            Connect connect = Start("11.0");
            Excel.Application app = (Excel.Application)Harness.Get(connect, "mobjExcelApplication");
            Office.CommandBarPopup menu = (Office.CommandBarPopup)Harness.Get(connect, "menuVELRADOR");
            Office.CommandBar toolBar = (Office.CommandBar)Harness.Get(connect, "toolBar");

            // The add-in's popup must be the only control on the worksheet menu bar.
            Assert.Equal(1, app.CommandBars["Worksheet Menu Bar"].Controls.Count);
            Assert.Same(toolBar, app.CommandBars[Utils.GetMessage("toolBar")]);
            List<Office.CommandBarButton> buttons = Buttons(menu.Controls);
            buttons.AddRange(Buttons(toolBar.Controls));
            Assert.True(buttons.Count >= 10);
            // The Click event's backing field is read by reflection. A non-null value means a
            // handler is attached.
            FieldInfo click = typeof(Office.CommandBarButton).GetField("Click", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Office.CommandBarButton button in buttons)
            {
                Assert.False(string.IsNullOrEmpty(button.Caption));
                // Message keys in this code contain underscores, as Roster_Status_Sent shows, so
                // an underscore in a caption means a key shown as is.
                Assert.DoesNotContain("_", button.Caption);
                Assert.NotNull(click.GetValue(button));
            }
            // With no workbook open only New and the tools are enabled.
            Assert.True(((Office.CommandBarButton)Harness.Get(connect, "menuNew")).Enabled);
            Assert.False(((Office.CommandBarButton)Harness.Get(connect, "menuSend")).Enabled);

            Array custom = new object[0];
            // Shutdown runs in host order, OnBeginShutdown then OnDisconnection. After both, the
            // menu bar and the toolbar must be empty.
            connect.OnBeginShutdown(ref custom);
            connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            Assert.Equal(0, app.CommandBars["Worksheet Menu Bar"].Controls.Count);
            Assert.Equal(0, toolBar.Controls.Count);
        }
    }
}
