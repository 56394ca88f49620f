namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Asks whether the undo of a check-out goes down to the element's children.
    /// </summary>
    internal class UndoCheckout : GetLatestVersion
    {
        public UndoCheckout()
        {
            this.Name = "UndoCheckout";
            this.Text = "Undo check out";
        }
    }
}
