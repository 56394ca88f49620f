/*
 * Edits an add-in folder path and a block-commands flag. The AddinLocation setter also stores the
 * value in oldLocation, so that when the dialog closes with OK, FormChecker checks the form, the
 * change from the old to the new directory, and the path itself. Closing is cancelled if any of
 * the three checks returns false.
 */
using System;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
	internal partial class SettingsDialog : Form
	{
		#region Private Members

		private string oldLocation;

		#endregion

		#region Constructors

		public SettingsDialog()
		{
			InitializeComponent();
			oldLocation = String.Empty;
		}

		#endregion

		#region Form event handlers

		private void btnSelectLocation_Click(object sender, EventArgs e)
		{
			// Opens the folder browser at whatever path is currently typed, and copies the choice
			// back only on OK.
			folderBrowserDialog.SelectedPath = txtLocation.Text;
			if (DialogResult.OK == folderBrowserDialog.ShowDialog())
			{
				txtLocation.Text = folderBrowserDialog.SelectedPath;
			}
		}

		#endregion

		#region Interface Methods

		public string AddinLocation
		{
			get { return txtLocation.Text; }
			// Setting the property also resets the baseline used by the directory-change check on
			// close.
			set { oldLocation = txtLocation.Text = value; }
		}

		public bool BlockCommands
		{
			get { return cbBlockCommands.Checked; }
			set { cbBlockCommands.Checked = value; }
		}

		#endregion

		private void SettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The || chain short-circuits, so later checks are skipped once one fails; Cancel
			// closes without any validation.
			if (this.DialogResult == DialogResult.OK)
				e.Cancel = !FormChecker.Check(this) ||
					!FormChecker.CheckOnChangeDirectory(oldLocation, txtLocation.Text) ||
					!FormChecker.IsPathValid(txtLocation.Text );
		}

	}
}
