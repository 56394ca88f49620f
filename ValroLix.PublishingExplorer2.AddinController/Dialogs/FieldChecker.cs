namespace ValroLix.PublishingExplorer2.AddinController.Dialogs {
	using System;
	using System.Data;
	using System.Windows.Forms;
	using ValroLix.PublishingExplorer2.AddinController.Controllers;
	using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;

	internal partial class FieldChecker : Form {
		/// <summary>
		/// A singleton class for checking purpose
		/// </summary>
		private static FieldChecker fieldChecker = new FieldChecker();

		/// <summary>
		/// A timer for changing message with time
		/// </summary>
		private Timer textChangingTimer;

		/// <summary>
		/// Internal checking flag
		/// </summary>
		private bool checking;

		/// <summary>
		/// Error string to get from a webservice
		/// </summary>
		private string errorMessage;

		/// <summary>
		/// Initialize a label object
		/// </summary>
		private void InitLabel() {
			this.lblCheckingFields.Text = "  Checking fields";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private FieldChecker() {
			InitializeComponent();
			InitLabel();
			this.textChangingTimer = new Timer();
			this.textChangingTimer.Interval = 1000;
			this.textChangingTimer.Tick += delegate(object sender, EventArgs e) {
				// "  Checking fields" is 17 characters, and the limit is 27, so one dot is added
				// per second up to nine dots; the next tick resets the label.
				if ((lblCheckingFields.Text + '.').Length < ("  Checking fields".Length + 10)) {
					lblCheckingFields.Text += '.';
				} else {
					InitLabel();
				}
			};
		}

		/// <summary>
		/// Form closing can not perform before receive the webservice function
		/// </summary>
		private void FieldChecker_FormClosing(object sender, FormClosingEventArgs e) {
			// The user cannot dismiss the window while the service call is pending; the completion
			// handler clears the flag before closing.
			if (checking) {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Perform webservice checking action
		/// </summary>
		public static string Check(ProgressClient webService, DataRow dr, bool deleting) {
			// Removing before adding leaves exactly one subscription, so repeated calls on the
			// same client do not run the handler more than once.
			webService.CheckElementFieldsCompleted -= new ValroLix.PublishingExplorer2.AddinController.QPWebService.CheckElementFieldsCompletedEventHandler(webService_CheckElementFieldsCompleted);
			webService.CheckElementFieldsCompleted += new ValroLix.PublishingExplorer2.AddinController.QPWebService.CheckElementFieldsCompletedEventHandler(webService_CheckElementFieldsCompleted);
			// Reset so a previous call's message is not returned.
			fieldChecker.errorMessage = string.Empty;
			fieldChecker.checking = true;
			webService.CheckElementFieldsAsync(ConnectionController.CreateDataSet(dr), deleting);
			// The dialog is skipped if the completion handler has already cleared the flag.
			if (fieldChecker.checking) {
				fieldChecker.textChangingTimer.Start();
				// This blocks until the completion handler closes the form, so the message is set
				// before it is returned.
				fieldChecker.ShowDialog();
				fieldChecker.textChangingTimer.Stop();
			}
			return fieldChecker.errorMessage;
		}

		/// <summary>
		/// Checking is done
		/// </summary>
		public static void webService_CheckElementFieldsCompleted(object sender, ValroLix.PublishingExplorer2.AddinController.QPWebService.CheckElementFieldsCompletedEventArgs e) {
			// Cleared before Close so FormClosing does not cancel the close. A failed call has no
			// result; its error's message fails the check.
			fieldChecker.checking = false;
			fieldChecker.errorMessage = e.Error != null ? e.Error.Message : e.Result;
			fieldChecker.Close();
		}
	}
}
