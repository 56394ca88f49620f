namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Asks whether the check-out goes down to the element's children.
    /// </summary>
    internal class Checkout : GetLatestVersion
    {
        public Checkout()
        {
            this.Name = "Checkout";
            this.Text = "Check out";
        }
    }
}
