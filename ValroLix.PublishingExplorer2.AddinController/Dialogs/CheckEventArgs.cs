using System;
using System.Data;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Carries the row a dialog is about to accept. A handler that finds a fault sets
    /// ErrorMessage, and a non-empty message keeps the dialog open.
    /// </summary>
    internal class CheckEventArgs : EventArgs
    {
        private DataRow row;
        private string errorMessage;

        public DataRow Row
        {
            get { return row; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public CheckEventArgs(DataRow row)
        {
            this.row = row;
        }
    }
}
