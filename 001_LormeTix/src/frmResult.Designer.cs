namespace LormeTix
{
    partial class frmResult
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResult));
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.cell1 = new DevComponents.AdvTree.Cell();
            this.cell2 = new DevComponents.AdvTree.Cell();
            this.cell3 = new DevComponents.AdvTree.Cell();
            this.cell4 = new DevComponents.AdvTree.Cell();
            this.advTree1 = new DevComponents.AdvTree.AdvTree();
            this.columnHeaderEmail = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeaderDate = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeaderResult = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.bbb = new DevComponents.AdvTree.Cell();
            this.chkLog = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelCount = new DevComponents.DotNetBar.LabelX();
            this.labelLog = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.CommandParameter = null;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cell1
            // 
            this.cell1.Name = "cell1";
            this.cell1.StyleMouseOver = null;
            resources.ApplyResources(this.cell1, "cell1");
            // 
            // cell2
            // 
            this.cell2.Name = "cell2";
            this.cell2.StyleMouseOver = null;
            resources.ApplyResources(this.cell2, "cell2");
            // 
            // cell3
            // 
            this.cell3.Name = "cell3";
            this.cell3.StyleMouseOver = null;
            resources.ApplyResources(this.cell3, "cell3");
            // 
            // cell4
            // 
            this.cell4.Name = "cell4";
            this.cell4.StyleMouseOver = null;
            resources.ApplyResources(this.cell4, "cell4");
            // 
            // advTree1
            // 
            this.advTree1.AccessibleDescription = null;
            this.advTree1.AccessibleName = null;
            this.advTree1.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTree1.AllowDrop = true;
            resources.ApplyResources(this.advTree1, "advTree1");
            this.advTree1.BackColor = System.Drawing.SystemColors.Window;
            this.advTree1.BackgroundImage = null;
            this.advTree1.BackgroundStyle.Class = "TreeBorderKey";
            this.advTree1.Columns.Add(this.columnHeaderEmail);
            this.advTree1.Columns.Add(this.columnHeaderDate);
            this.advTree1.Columns.Add(this.columnHeaderResult);
            this.advTree1.Font = null;
            this.advTree1.GridLinesColor = System.Drawing.Color.Transparent;
            this.advTree1.GridRowLines = true;
            this.advTree1.Name = "advTree1";
            this.advTree1.NodesConnector = this.nodeConnector1;
            this.advTree1.NodeStyle = this.elementStyle1;
            this.advTree1.PathSeparator = ";";
            this.advTree1.Styles.Add(this.elementStyle1);
            // 
            // columnHeaderEmail
            // 
            this.columnHeaderEmail.Name = "columnHeaderEmail";
            this.columnHeaderEmail.Text = "To Address";
            this.columnHeaderEmail.Width.Absolute = 220;
            // 
            // columnHeaderDate
            // 
            this.columnHeaderDate.Name = "columnHeaderDate";
            this.columnHeaderDate.Text = "Send/Receive Date";
            this.columnHeaderDate.Width.Absolute = 120;
            // 
            // columnHeaderResult
            // 
            this.columnHeaderResult.Name = "columnHeaderResult";
            this.columnHeaderResult.Text = "Result";
            this.columnHeaderResult.Width.Absolute = 230;
            this.columnHeaderResult.Width.AutoSize = true;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // bbb
            // 
            this.bbb.Name = "bbb";
            this.bbb.StyleMouseOver = null;
            resources.ApplyResources(this.bbb, "bbb");
            // 
            // chkLog
            // 
            this.chkLog.AccessibleDescription = null;
            this.chkLog.AccessibleName = null;
            resources.ApplyResources(this.chkLog, "chkLog");
            this.chkLog.BackgroundImage = null;
            this.chkLog.CommandParameter = null;
            this.chkLog.Font = null;
            this.chkLog.Name = "chkLog";
            this.chkLog.CheckedChanged += new System.EventHandler(this.chkLog_CheckedChanged);
            // 
            // labelCount
            // 
            this.labelCount.AccessibleDescription = null;
            this.labelCount.AccessibleName = null;
            resources.ApplyResources(this.labelCount, "labelCount");
            this.labelCount.BackColor = System.Drawing.Color.Transparent;
            this.labelCount.BackgroundImage = null;
            this.labelCount.CommandParameter = null;
            this.labelCount.Font = null;
            this.labelCount.Name = "labelCount";
            // 
            // labelLog
            // 
            this.labelLog.AccessibleDescription = null;
            this.labelLog.AccessibleName = null;
            resources.ApplyResources(this.labelLog, "labelLog");
            this.labelLog.BackColor = System.Drawing.Color.Transparent;
            this.labelLog.BackgroundImage = null;
            this.labelLog.CommandParameter = null;
            this.labelLog.Font = null;
            this.labelLog.Name = "labelLog";
            // 
            // frmResult
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.chkLog);
            this.Controls.Add(this.advTree1);
            this.Controls.Add(this.btnClose);
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResult";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmResult_Load);
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.AdvTree.Cell cell1;
        private DevComponents.AdvTree.Cell cell2;
        private DevComponents.AdvTree.Cell cell3;
        private DevComponents.AdvTree.Cell cell4;
        private DevComponents.AdvTree.AdvTree advTree1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.Cell bbb;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkLog;
        private DevComponents.AdvTree.ColumnHeader columnHeaderEmail;
        private DevComponents.AdvTree.ColumnHeader columnHeaderDate;
        private DevComponents.AdvTree.ColumnHeader columnHeaderResult;
        private DevComponents.DotNetBar.LabelX labelCount;
        private DevComponents.DotNetBar.LabelX labelLog;
    }
}
