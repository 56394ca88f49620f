/*
 * Keeps two sets of paths for an element's source files: the relative folder, plus the
 * presentation, code-behind and partial file names combined with that folder. One set comes from
 * the latest Code passed in and the other from the call before it. InitFields moves the current
 * set into the previous one before reading the new Code. The constructor moves it once more, so
 * right after construction both sets are equal. Getters without "Actual" in their names return the
 * previous set.
 */
using System.Windows.Forms;
using System.IO;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
using QA_Assembling;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    internal class ElementControllerPathHelperQA : ElementControllerPathHelper    
    {
        #region Fields

        /// <summary>
        /// Paths from the Code given to the InitFields call before the latest one; null only until
        /// the first InitFields runs, which the constructor guarantees.
        /// </summary>
        private string previousPresentationFileName;
        private string previousCodeBehindFileName;
        private string previousPartialFileName;
        private string previousRelativePath;

        /// <summary>
        /// Paths from the latest Code: the three file names are combined with the relative path, so
        /// RelativePath "Pages" and file name "page1" give "Pages\page1", while actualRelativePath
        /// keeps the bare folder.
        /// </summary>
        private string actualPresentationFileName;
        private string actualCodeBehindFileName;
        private string actualPartialFileName;
        private string actualRelativePath;

        #endregion

        #region Properties

        public string EnclosedFolderName
        {
            get 
            { 
                return previousRelativePath;
            }
        }

        public string ActualEnclosedFolderName
        {
            get
            {
                return actualRelativePath;
            }
        }

        public string EnclosedPresentationFileName
        {
            get 
            { 
                return previousPresentationFileName; 
            }
        }

        public string ActualEnclosedPresentationFileName
        {
            get
            {
                return actualPresentationFileName;
            }
        }

        public string EnclosedCodebehindFileName
        {
            get 
            { 
                return previousCodeBehindFileName; 
            }
        }

        public string ActualEnclosedCodebehindFileName
        {
            get
            {
                return actualCodeBehindFileName;
            }
        }

        public string EnclosedPartialFileName
        {
            get
            {
                return previousPartialFileName;
            }
        }

        public string ActualEnclosedPartialFileName
        {
            get
            {
                return actualPartialFileName;
            }
        }
        #endregion

        #region Constructors

        public ElementControllerPathHelperQA(TreeNode treeNode, Code sourceCodes)
            : base( treeNode)
        {
            this.InitFields(sourceCodes);
            this.SaveActualValuesToPrevious();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Shifting before reading keeps exactly one earlier set, so calling this twice with the
        /// same Code makes both sets equal. CodeBehind, Presentation and SystemCodeBehind must all
        /// be non-null, since each FileName is read.
        /// </summary>
        public void InitFields(Code sourceCodes)
        {
            this.SaveActualValuesToPrevious();

			actualRelativePath = sourceCodes.RelativePath;
			actualCodeBehindFileName = Path.Combine(sourceCodes.RelativePath, sourceCodes.CodeBehind.FileName);
            actualPresentationFileName = Path.Combine(sourceCodes.RelativePath, sourceCodes.Presentation.FileName);
            actualPartialFileName = Path.Combine(sourceCodes.RelativePath, sourceCodes.SystemCodeBehind.FileName);            
        }

        #endregion

        #region Strategy private

        private void SaveActualValuesToPrevious()
		{
			previousCodeBehindFileName = actualCodeBehindFileName;
			previousPresentationFileName = actualPresentationFileName;
            previousPartialFileName = actualPartialFileName;
			previousRelativePath = actualRelativePath;
		}

		#endregion
    }
}
