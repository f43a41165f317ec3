/*
 * Fixed dialog form showing a single label, with no control box or taskbar entry.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace LormeTix
{
    public partial class frmWait : Office2007Form
    {
        public frmWait()
        {
            InitializeComponent();
        }
    }    
}
