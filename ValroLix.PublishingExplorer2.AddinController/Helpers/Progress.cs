/*
 * Wraps a WinForms ProgressBar so that any thread can set its range, step it and reset it,
 * marshalling each call through Invoke when required. Next does nothing until Initialize runs, and
 * Complete turns it off again.
 */
using System;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    internal class Progress
    {
        ProgressBar progressBar;

        public Progress(ProgressBar progressBar)
        {
            this.progressBar = progressBar;
        }
        private delegate void InitializeDelegate(int maximum, int step);

        private void InitializeInternal(int maximum, int step)
        {
            progressBar.Step = step;
            progressBar.Maximum = maximum;
        }

        public void Initialize(int maximum, int step)
        {
            if (progressBar.InvokeRequired) progressBar.Invoke(new InitializeDelegate(InitializeInternal), maximum, step);
            else InitializeInternal(maximum, step);
            // Stepping is enabled only after the bar has been configured.
            isInit = true;
        }

        public void Initialize(int countItems)
        {
            // One step per item; for example, Initialize(10) followed by ten Next calls fills the
            // bar.
            Initialize(countItems, 1);
        }

        private delegate void InvokeMethodDelegate();

        public void Next()
        {
            if (isInit)
            {
                if (progressBar.InvokeRequired) progressBar.Invoke(new InvokeMethodDelegate(progressBar.PerformStep));
                else progressBar.PerformStep();
            }
        }

        private bool isInit;

        public bool IsInit
        {
            get
            {
                return isInit;
            }
        }

        public void Complete()
        {
            // Only Value is reset; Maximum and Step stay as they were.
            if (progressBar.InvokeRequired) progressBar.Invoke(new InvokeMethodDelegate(delegate() { progressBar.Value = 0; }));
            else progressBar.Value = 0;
            isInit = false;
        }
    }
}
