using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace LormeTix
{
    /// <summary>
    /// Shows how far a background send or receive has got: the survey's subject as title, a bar
    /// and the current step. Cancel asks the worker to stop (when it supports cancellation); the
    /// form stays open until the worker's completion handler closes it.
    /// </summary>
    public class frmProgressBar : Office2007Form
    {
        private BackgroundWorker mWorker;
        private LabelX labelXTitle;
        private LabelX labelXProgress;
        private ProgressBar progressBar;
        private ButtonX buttonXCancel;

        public frmProgressBar(BackgroundWorker worker)
        {
            mWorker = worker;

            this.labelXTitle = new LabelX();
            this.labelXProgress = new LabelX();
            this.progressBar = new ProgressBar();
            this.buttonXCancel = new ButtonX();
            this.SuspendLayout();

            this.labelXTitle.Location = new Point(12, 10);
            this.labelXTitle.Size = new Size(376, 23);
            this.labelXTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.labelXTitle.Text = Utils.GetMessage("MT_0033");
            this.labelXTitle.Name = "labelXTitle";

            this.progressBar.Location = new Point(12, 38);
            this.progressBar.Size = new Size(376, 20);
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 100;
            this.progressBar.Name = "progressBar";

            this.labelXProgress.Location = new Point(12, 62);
            this.labelXProgress.Size = new Size(376, 23);
            this.labelXProgress.Text = "";
            this.labelXProgress.Name = "labelXProgress";

            this.buttonXCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonXCancel.Location = new Point(313, 92);
            this.buttonXCancel.Size = new Size(75, 23);
            this.buttonXCancel.Text = "Cancel";
            this.buttonXCancel.Name = "buttonXCancel";
            this.buttonXCancel.Click += new EventHandler(this.buttonXCancel_Click);

            this.ClientSize = new Size(400, 127);
            this.Controls.Add(this.labelXTitle);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelXProgress);
            this.Controls.Add(this.buttonXCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Utils.GetMessage("MT_0035");
            this.Name = "frmProgressBar";
            this.ResumeLayout(false);
        }

        /// <summary>Percent done, 0 to 100; values outside are clipped.</summary>
        public int Value
        {
            get { return progressBar.Value; }
            set
            {
                int percent = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
                RunOnFormThread(delegate { progressBar.Value = percent; });
            }
        }

        /// <summary>The line above the bar; null leaves it as it is.</summary>
        public string Title
        {
            get { return labelXTitle.Text; }
            set
            {
                if (value == null)
                    return;
                RunOnFormThread(delegate { labelXTitle.Text = value; });
            }
        }

        /// <summary>The line below the bar; null leaves it as it is.</summary>
        public string Progress
        {
            get { return labelXProgress.Text; }
            set
            {
                if (value == null)
                    return;
                RunOnFormThread(delegate { labelXProgress.Text = value; });
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            buttonXCancel.Enabled = mWorker != null && mWorker.WorkerSupportsCancellation && !mWorker.CancellationPending;
        }

        /// <summary>
        /// Closing the window by hand counts as Cancel: the form stays until the worker has
        /// stopped, since the worker still reports its progress to it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && mWorker != null && mWorker.IsBusy)
            {
                e.Cancel = true;
                CancelWorker();
            }
            base.OnFormClosing(e);
        }

        private void buttonXCancel_Click(object sender, EventArgs e)
        {
            try
            {
                CancelWorker();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void CancelWorker()
        {
            if (mWorker != null && mWorker.WorkerSupportsCancellation && mWorker.IsBusy)
            {
                mWorker.CancelAsync();
                buttonXCancel.Enabled = false;
                labelXProgress.Text = Utils.GetMessage("MT_0033");
            }
        }

        /// <summary>Progress may come from another thread; controls are changed on the form's own.</summary>
        private void RunOnFormThread(MethodInvoker action)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
