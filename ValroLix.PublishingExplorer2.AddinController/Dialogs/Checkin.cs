using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Asks whether the check-in goes down to the element's children and whether the elements
    /// stay checked out.
    /// </summary>
    internal class Checkin : GetLatestVersion
    {
        internal CheckBox keepCheckOut;

        public Checkin()
        {
            this.keepCheckOut = new CheckBox();
            this.keepCheckOut.AutoSize = true;
            this.keepCheckOut.FlatStyle = FlatStyle.Flat;
            this.keepCheckOut.Location = new System.Drawing.Point(12, 43);
            this.keepCheckOut.Name = "keepCheckOut";
            this.keepCheckOut.TabIndex = 3;
            this.keepCheckOut.Text = "keep checked out";
            this.keepCheckOut.UseVisualStyleBackColor = true;
            this.Controls.Add(this.keepCheckOut);
            this.Name = "Checkin";
            this.Text = "Check in";
        }
    }
}
