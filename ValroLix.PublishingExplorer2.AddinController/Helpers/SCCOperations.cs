/*
 * Runs the source-control commands (check out, undo checkout, check in, get latest) on the
 * selected tree node. Each command presets its dialog's recursive checkbox from the node kind and
 * shows the dialog only when some checkbox is still editable. Except for check-in, a recursive
 * scope containing a locked element needs confirmation first. The node's IController is then
 * called between State.BeginOperation and EndOperation.
 */
using System;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using ValroLix.PublishingExplorer2.AddinController.Controllers;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	internal static class SCCOperations
	{
		/// <summary>
		/// One dialog per command is kept for the whole process, so checkbox states carry over
		/// between calls unless they are overwritten; keepCheckOut, for instance, is never reset
		/// here.
		/// </summary>
		private static Checkin checkin = new Checkin();
		private static Checkout checkout = new Checkout();
		private static GetLatestVersion getLatestVersion = new GetLatestVersion();
		private static UndoCheckout undoCheckout = new UndoCheckout();

		#region Dialogs actions support
		private static void SetRecursiveCheckBoxInForm(TreeNode node, CheckBox cb)
		{
			if (node != null && cb != null)
			{
				// Connection nodes are forced to recursive, and the user cannot change it; all
				// other nodes start unchecked and editable.
				bool isChecked = node.Tag is ConnectionController;
				bool isEnabled = !isChecked;
				// Applies only to checkboxes whose Name contains "recursive". With multiple
				// selection, the operation is always recursive.
				if (AddinManager.Instance.Tree.MultipleSelection && cb.Name.IndexOf("recursive") != -1)
				{
					isChecked = true;
					isEnabled = false;
				}
				// Element rows refine the default: "OBJECT" is forced recursive, while
				// "OBJECT_FORMAT" is forced non-recursive. Any other table stays unchecked and
				// editable.
				if (!isChecked)
				{
					ElementController controller = node.Tag as ElementController;
					if (controller != null)
					{
						switch (controller.BrowsablePresentation.SqlTableName)
						{
							case "OBJECT":
								isChecked = true;
								isEnabled = false;
								break;
							case "OBJECT_FORMAT":
								isChecked = false;
								isEnabled = false;
								break;
						}
					}
				}
				cb.Checked = isChecked;
				cb.Enabled = isEnabled;
			}
		}

		/// <summary>
		/// Returns Cancel when unsaved documents were required but ProcessNotSavedDocuments
		/// returned false. Only CheckBoxes placed directly in form.Controls are inspected, so ones
		/// nested in containers do not count.
		/// </summary>
		private static DialogResult RunDialogWithCheckBoxes(Form form, bool checkSaveDocs)
		{
            DialogResult result = DialogResult.Cancel;

			if (!checkSaveDocs || AddinManager.Instance.ProcessNotSavedDocuments())
			{
				bool needRun = false;
				foreach (Control control in form.Controls)
				{
					if (control is CheckBox && control.Enabled)
					{
						needRun = true;
						break;
					}
				}

				// If no checkbox is editable there is nothing to ask, so the dialog is skipped and
				// OK is returned. For example, an "OBJECT_FORMAT" node gets OK straight away.
				result = needRun ? form.ShowDialog() : DialogResult.OK;
			}

			return result;
		}
		private static DialogResult PromptForLocked()
		{
			return MessageBox.Show("Found elements locked by you. If you continue process all changes will be lost. Continue ?", 
                "Prompt", MessageBoxButtons.YesNo);
		}
		/// <summary>
		/// Depth-first search that returns true when parentNode itself or any descendant has a
		/// ControllerBase in Locked state. Nodes without a controller are still searched beneath;
		/// parentNode must not be null.
		/// </summary>
		private static bool FoundLockedChild(TreeNode parentNode)
		{
			ControllerBase parentController = parentNode.Tag as ControllerBase;
			bool findLocked = (parentController != null) ? parentController.Locked == LockedState.Locked : false;
			
            if (!findLocked)
			{
				foreach (TreeNode childNode in parentNode.Nodes)
				{
                    // Stops the loop once a deeper recursive call has already found a locked node.
                    if (findLocked)
						break;

                    ControllerBase childController = childNode.Tag as ControllerBase;

                    if (childController != null)
                    {
                        if (childController.Locked == LockedState.Locked)
                        {
                            findLocked = true;
                            break;
                        }
                        findLocked = FoundLockedChild(childNode);
                    }
                    else
                    {
                        findLocked = FoundLockedChild(childNode);
                    }
				}
			}
			return findLocked;
		}
		#endregion

		#region SCC API (checkout, undo, checkin, getlatest)

        public static void CheckOut(bool doRecursive)
		{
            TreeNode node = AddinManager.Instance.Tree.SelectedNode;
			if (node != null)
			{
				if (doRecursive)
				{
					// A forced recursive request overrides the node-based preset and locks the
					// checkbox.
					checkout.recursive.Checked = true;
					checkout.recursive.Enabled = false;
				}
				else
				{
					SetRecursiveCheckBoxInForm(node, checkout.recursive);
				}
				if (DialogResult.OK == RunDialogWithCheckBoxes(checkout, true))
				{
					// A disabled checkbox counts as a recursive scope here even when it is
					// unchecked, so "OBJECT_FORMAT" nodes also get the lock check.
					if (checkout.recursive.Checked || !checkout.recursive.Enabled)
					{
						if (FoundLockedChild(node) && PromptForLocked() == DialogResult.No)
							return;
					}
					// EndOperation sits in finally, so the operation state closes even if the
					// controller throws.
					AddinManager.Instance.State.BeginOperation(node);
					try
					{
						// The cast throws if the node's Tag is not an IController.
						IController controller = (IController)node.Tag;
                        controller.CheckOut(checkout.recursive.Checked);
					}
					finally
					{
						AddinManager.Instance.State.EndOperation();
					}
				}
			}
		}

        public static void UndoCheckOut()
		{
            TreeNode node = AddinManager.Instance.Tree.SelectedNode;
			if (node != null)
			{
				SetRecursiveCheckBoxInForm(node, undoCheckout.recursive);
				// Passing false skips the unsaved-documents step for undo.
				if (DialogResult.OK == RunDialogWithCheckBoxes(undoCheckout, false))
				{
					if (undoCheckout.recursive.Checked || !undoCheckout.recursive.Enabled)
					{
						if (FoundLockedChild(node) && PromptForLocked() == DialogResult.No)
							return;
					}
					AddinManager.Instance.State.BeginOperation(node);
					try
					{
						IController controller = (IController)node.Tag;
						controller.UndoCheckOut(undoCheckout.recursive.Checked);
					}
					finally
					{
						AddinManager.Instance.State.EndOperation();
					}
				}
			}
		}

        public static void CheckIn()
		{
            TreeNode node = AddinManager.Instance.Tree.SelectedNode;
			if (node != null)
			{
				SetRecursiveCheckBoxInForm(node, checkin.recursive);
				// Check-in has no locked-element prompt and passes keepCheckOut along with
				// recursion.
				if (DialogResult.OK == RunDialogWithCheckBoxes(checkin, true))
				{
					AddinManager.Instance.State.BeginOperation(node);
					try
					{
						IController controller = (IController)node.Tag;
						controller.CheckIn(checkin.recursive.Checked, checkin.keepCheckOut.Checked);
					}
					finally
					{
						AddinManager.Instance.State.EndOperation();
					}
				}
			}
		}

        public static void GetLatestVersion()
		{
            TreeNode node = AddinManager.Instance.Tree.SelectedNode;
			if (node != null)
			{
				// Same sequence as CheckOut, except there is no forced-recursive option.
				SetRecursiveCheckBoxInForm(node, getLatestVersion.recursive);
				if (DialogResult.OK == RunDialogWithCheckBoxes(getLatestVersion, true))
				{
					if (getLatestVersion.recursive.Checked || !getLatestVersion.recursive.Enabled)
					{
						if (FoundLockedChild(node) && PromptForLocked() == DialogResult.No)
							return;
					}
					AddinManager.Instance.State.BeginOperation(node);
					try
					{
						IController controller = (IController)node.Tag;
						controller.GetLatestVersion(getLatestVersion.recursive.Checked);
					}
					finally
					{
						AddinManager.Instance.State.EndOperation();
					}
				}
			}
		}

		#endregion
	}
}
