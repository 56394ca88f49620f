/*
 * Constant message texts for validation prompts, errors and lock status. Some are format strings
 * whose placeholders the caller must fill.
 */
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler 
{
	internal static class Resources 
	{
		public const string SelectContent = "Please select the content from the list.";
		public const string CheckDuration = "Duration must be a positive integer.";
		public const string SpecifiedSelectedArticlesNumber = "Number of selected articles must be specified.";
		public const string EnterDynamicContentVariable = "Please enter Dynamic Content Variable.";
		public const string CheckShowArticlesCount = "Please enter Show Articles Count.\nCount must be a positive integer.";
		public const string EnterDynamicOrderExpression = "Please enter Dynamic order expression.";
		/// <summary>
		/// {0} takes a grid name and {1} a suffix that starts with a space; for example "Items"
		/// with UncheckDefaultValuesCheckbox gives "...'Items' grid or uncheck 'Use default values'
		/// checkbox."
		/// </summary>
		public const string FillAllCellsInGrid = "Please fill all cells in '{0}' grid{1}.";
        public const string DefaultOrder = "default order";
        public const string UncheckDefaultValuesCheckbox = " or uncheck 'Use default values' checkbox";
        public const string DefaultValues = "default values";
		public const string Error = "Error";
		public const string EditObjectParameters = "Edit object parameters: ";
		/// <summary>
		/// {0} is the limit and {1} the actual length, on two lines split by CRLF.
		/// </summary>
		public const string MaxLength = "Max length of the field: {0}\r\nCurrent length: {1}";
		public const string NotSelected = "Not selected";
		public const string LockedByAnother = "Locked by another user";
		public const string NonLocked = "Non locked by you";
	}
}
