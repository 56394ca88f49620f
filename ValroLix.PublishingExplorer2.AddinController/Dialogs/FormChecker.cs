/*
 * Validation helpers for dialogs. On failure each one shows an error message box and returns
 * false, so the caller can keep its dialog open.
 */
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Helpers;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    internal static class FormChecker
    {
        private static void ShowError(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Walks the control tree depth first and stops at the first enabled TextBox with empty
        /// text, so only one error box appears. Disabled empty boxes are skipped. For example, an
        /// empty TextBox inside a Panel makes the recursive call return false, which breaks the
        /// outer loop.
        /// </summary>
        private static bool CheckFullnessControls(Control.ControlCollection cc)
        {
            bool result = true;

            foreach (Control c in cc)
            {
                TextBox tb = c as TextBox;
                if (tb != null && tb.Enabled && tb.Text.Length == 0)
                {
                    ShowError("Some fields are not filled out", "Fill out all fields");
                    result = false;
                }
                if (result)
                {
                    result = CheckFullnessControls(c.Controls);
                }
                if (!result)
                {
                    break;
                }
            }
            return result;
        }

        public static bool CheckOnChangeDirectory(string oldLocation, string newLocation)
        {
            bool result = true;

            // A null, empty or unchanged old location counts as valid, and DirectoryHelper is not
            // consulted.
            if (oldLocation != null && oldLocation.Length > 0 && oldLocation != newLocation)
            {
                result = DirectoryHelper.CanMove(oldLocation, newLocation);
                if (!result)
                {
                    ShowError("Cannot change directory", "Fill out all fields");
                }
            }
            return result;
        }

        public static bool Check(Form f)
        {
            return CheckFullnessControls(f.Controls);
        }

        public static bool IsPathValid(string path)
        {
            // A path must be rooted and must not be a bare root. "C:\" fails because GetPathRoot
            // returns "C:\", equal to the path. "C:\Docs" passes, and a relative "Docs" fails.
            bool result = System.IO.Path.IsPathRooted(path) && System.IO.Path.GetPathRoot(path) != path;
            if (!result)
            {
                ShowError("Incorrect path", "Attention");
            }
            return result;
        }
    }
}
