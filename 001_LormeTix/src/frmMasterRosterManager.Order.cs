/*
 * Adds to the roster manager form a nested sort-direction enumeration with two values, Ascending
 * and Descending.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Common;
using System.Drawing.Printing;
using DevComponents.DotNetBar.Metro;
using OutlookParser;

namespace LormeTix
{
    public partial class frmMasterRosterManager : Office2007Form
    {
        /// <summary>
        /// Declared without a modifier, so it is private to the form, and Ascending is 0 while
        /// Descending is 1.
        /// </summary>
        enum Order { Ascending, Descending };
    }
}
