/*
 * Abstract base for wrappers that build a page or control controller's code from cached site data.
 * It holds the cached DataSet, the TablesCreator that supplies the tables to fill, the site and
 * controller ids and the site's location strings. Subclasses use these to report folder names and
 * paths and to produce Code and InitialCode for the controller and its formats.
 */
using System.Data;

using QA_Assembling;

namespace ValroLix.PublishingExplorer2.AddinController
{
	public abstract class AssembleControllerWrapperBase
	{
		#region Public Abstract Properties

		/// <summary>
		/// Folder names and full paths that each subclass takes from its wrapped controller.
		/// </summary>
		public abstract string ControlsFolderName { get;}
		public abstract string ControlsFolderPath { get;}
		public abstract string SourceFilesFolderName { get;}
		public abstract string SourceFilesFolderPath{ get;}
		
		#endregion

		#region Protected Fields

		protected TablesCreator tablesCreator;
		protected DataSet cacheDataSet;
		protected short siteId;
		protected short controllerId;
		protected string siteDNS;
		protected string siteVirtualRoot;
		protected string siteDirectory;
		protected string siteAssemblyFilesLocation;

		#endregion

		#region Constructors

		/// <summary>
		/// Only stores the arguments, with no checks; C# runs this before a subclass constructor
		/// body, so subclasses can read these fields there.
		/// </summary>
		public AssembleControllerWrapperBase(DataSet cacheDataSet,
												TablesCreator tablesCreator,
												short siteId,
												short controllerId,
												string siteDNS,
												string siteVirtualRoot,
												string siteDirectory,
												string siteAssemblyFilesLocation)
		{
			this.cacheDataSet = cacheDataSet;
			this.tablesCreator = tablesCreator;
			this.siteId = siteId;
			this.controllerId = controllerId;
			this.siteDNS = siteDNS;
			this.siteVirtualRoot = siteVirtualRoot;
			this.siteDirectory = siteDirectory;
			this.siteAssemblyFilesLocation = siteAssemblyFilesLocation;
		}

		#endregion
	
		#region Public Abstract Methods

		public abstract Code GetControllerCode();
		/// <summary>
		/// Turns code that has already been assembled, such as the result of GetControllerCode,
		/// into its InitialCode.
		/// </summary>
		public abstract InitialCode GetControllerInitialCode(Code assembledCode);
		public abstract Code GetFormatCode(short formatId);
		public abstract InitialCode GetFormatInitialCode(Code assembledCode);
		public abstract void Assemble();

		#endregion
	}
}
