using System;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs
{
	/// <summary>
	/// Базовый класс диалогов, над свойствами объектов
	/// </summary>
	internal class CommonDialog : Form
	{
		public CommonDialog() : base()
		{
			FormClosing += new FormClosingEventHandler(CommonDialog_FormClosing);
		}

        /// <summary>
        /// Обработчик для перегрузки, имеющий смысл если форма закрывается кнопкой OK
        /// </summary>
        protected virtual void EndSuccessEdit() { }
        /// <summary>
        /// Метод - обработчик для перегрузки, должен выполняться в случае закрытия формы кнопкой OK. В случае, если возвращается <code>false</code> закрытие окна не производится.
        /// </summary>
        /// <returns>Результат проверки</returns>
        protected virtual bool ValidateForm() { return true; }
        /// <summary>
        /// Обработчик для перегрузки. Выполняется в случае ошибки закрытия окна Ok.
        /// </summary>
        protected virtual void CancelEdit() { }
        /// <summary>
        /// Установка свойства Enable всем контроллерам на форме
        /// </summary>
        protected static void SetEnableControls(Control.ControlCollection cc, bool enable)
        {
            if (cc != null)
            {
                foreach (Control t in cc)
                {
                    // Leaf controls are toggled directly; containers are descended into, except
                    // grids and list views, which are toggled as a whole.
                    if (t.Controls.Count == 0)
                    {
                        Button b = t as Button;
                        TextBox tb = t as TextBox;
                        if (b != null)
                        {
                            // Buttons whose DialogResult is Cancel stay enabled, so the dialog can
                            // always be dismissed.
                            if (b.DialogResult != DialogResult.Cancel)
                                b.Enabled = enable;
                        }
                        else if (tb != null)
                            tb.ReadOnly = !enable;
                        else
                            t.Enabled = enable;
                    }
                    else if (t is DataGridView || t is ListView)
                    {
                        t.Enabled = enable;
                    }
                    else
                        SetEnableControls(t.Controls, enable);
                }
            }
        }
		/// <summary>
		/// Листенер события закрытия формы. В случае, если окно закрывается кнопкой Ok перехватываются исключения и запускается валидация (ValidateForm)
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void CommonDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Validation runs only when the form closes with OK; Cancel, the close box and other
			// results close without checks.
			if (DialogResult == DialogResult.OK)
			{
				try
				{
					// EndSuccessEdit runs only after ValidateForm returns true, so overrides can
					// rely on validated input.
					e.Cancel = !ValidateForm();
					if (!e.Cancel)
						EndSuccessEdit();
				}
				catch (Exception ex)
				{
					// An exception from ValidateForm or EndSuccessEdit is shown to the user,
					// CancelEdit is called, and the form stays open.
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					CancelEdit();
					e.Cancel = true;
				}
			}
		}
	}
}
