namespace ValroLix.PublishingExplorer2.AddinController
{
    /// <summary>
    /// Represents handler of saving the selected items' document
    /// </summary>
    /// <param name="documentFullName">Full name of the document.</param>
    public delegate void ProcessFileSaveSelectedItemsHandler(string documentFullName);
}
