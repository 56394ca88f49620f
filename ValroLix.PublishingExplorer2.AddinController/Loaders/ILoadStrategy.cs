using System.Windows.Forms;
using System.Data;

namespace ValroLix.PublishingExplorer2.AddinController.Loaders
{
    /// <summary>
    /// This interface represents methods for loading addin controllers
    /// </summary>
    internal interface ILoadStrategy
    {
        /// <summary>
        /// Represents methods loading one element
        /// </summary>
        /// <param name="dr">The row</param>
        TreeNode LoadElement(DataRow dr);
    }
}
