using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.Forms
{
	/// <summary>
	/// Окно сообщения об ошибке соединения. The text stays in a read-only box that can be scrolled
	/// and copied, so a long server message can be read in full before the connection is checked.
	/// </summary>
	public class ExtendedMessageBox : Form
	{
		private readonly TextBox txtMessage = new TextBox();
		private readonly Button btnOK = new Button();

		/// <summary>
		/// Инициализирует экземпляр <see cref="ExtendedMessageBox"/> класса.
		/// </summary>
		/// <param name="text">Текст сообщения.</param>
		/// <param name="caption">Заголовок окна.</param>
		public ExtendedMessageBox(string text, string caption)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(400, 180);

			txtMessage.Multiline = true;
			txtMessage.ReadOnly = true;
			txtMessage.ScrollBars = ScrollBars.Vertical;
			txtMessage.Text = text;
			txtMessage.Bounds = new Rectangle(12, 12, 376, 120);
			txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Bounds = new Rectangle(313, 145, 75, 23);
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Controls.Add(txtMessage);
			Controls.Add(btnOK);
			AcceptButton = btnOK;
			CancelButton = btnOK;
		}

		/// <summary>
		/// Показывает сообщение об ошибке соединения.
		/// </summary>
		/// <param name="text">Текст сообщения.</param>
		/// <param name="caption">Заголовок окна.</param>
		/// <returns>Результат диалога.</returns>
		public static DialogResult Show(string text, string caption)
		{
			using (ExtendedMessageBox box = new ExtendedMessageBox(text, caption))
				return box.ShowDialog();
		}
	}
}
