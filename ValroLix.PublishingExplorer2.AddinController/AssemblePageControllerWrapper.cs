/*
 * Wraps an AssemblePageController for one page controller. The constructor fills a constructor
 * table from the cache for controllerId and the site's locations, builds the controller from that
 * table's first row, and then fills eight lookup tables and attaches them to the controller's
 * Info. The properties read folder names and paths from Info.Paths, and the code methods hand work
 * to the controller or to the static AssembleControllerBase.GetInitialCode. Each table comes from
 * tablesCreator and is filled from cacheDataSet before use.
 */
using System;
using System.Data;

using QA_Assembling;

namespace ValroLix.PublishingExplorer2.AddinController
{
	internal class AssemblePageControllerWrapper : AssembleControllerWrapperBase
	{
		private AssemblePageController assemblePageController;
		
		public AssemblePageControllerWrapper(DataSet cacheDataSet,
												TablesCreator tablesCreator,
												short siteId,
												short controllerId,
												string siteDNS,
												string siteVirtualRoot,
												string siteDirectory,
												string siteAssemblyFilesLocation)
			:base(cacheDataSet, tablesCreator, siteId, controllerId, siteDNS, siteVirtualRoot, siteDirectory, siteAssemblyFilesLocation)
		{
			DataTable dataTable = tablesCreator.ConstructorTableForPage;
			TablesAdaptor.FillConstructorTableForPage(cacheDataSet, dataTable, controllerId, siteDNS, siteVirtualRoot, siteDirectory, siteAssemblyFilesLocation);
			// Only the first row is used, so the fill must leave at least one row; if it leaves
			// none, Rows[0] throws. The short id is widened to int, so a value such as 12 passes
			// through unchanged.
			assemblePageController = new AssemblePageController(Convert.ToInt32(controllerId), dataTable.Rows[0]);
			
			// Must run after the controller exists, because it writes into the controller's Info.
			FillAssemblePageControllerProperties();
		}

		#region Public Properties

		public override string ControlsFolderName
		{
			get
			{
				// Returns an empty string when no controller is held, rather than throwing.
				return assemblePageController == null ? string.Empty : assemblePageController.Info.Paths.PageControlsFolderName;
			}
		}

		public override string ControlsFolderPath
		{
			get
			{
				return assemblePageController == null ? string.Empty : assemblePageController.Info.Paths.PageControlsPath;
			}
		}

		public override string SourceFilesFolderName
		{
			get
			{
				return assemblePageController == null ? string.Empty : assemblePageController.Info.Paths.PageFolder;
			}
		}

		public override string SourceFilesFolderPath
		{
			get
			{
				return assemblePageController == null ? string.Empty : assemblePageController.Info.Paths.PageFolderPath;
			}
		}

		#endregion

		#region Public Methods

		public override Code GetControllerCode()
		{
			return assemblePageController.PageCode;
		}

		public override InitialCode GetControllerInitialCode(Code assembledCode)
		{
			// The result depends only on assembledCode; the format version below calls the same
			// helper.
			return AssembleControllerBase.GetInitialCode(assembledCode);
		}

		public override Code GetFormatCode(short formatId)
		{
			DataTable dataTable = tablesCreator.ControlsDataTableForPage;
			// Fills the table for the given formatId, and only the first resulting row goes to
			// GetControlCode, so an empty fill throws at Rows[0].
			TablesAdaptor.FillControlsDataTableForPage(cacheDataSet, dataTable, formatId);
			DataRow dataRow = dataTable.Rows[0];

			return assemblePageController.GetControlCode(dataRow);
		}

		public override InitialCode GetFormatInitialCode(Code assembledCode)
		{
			return AssembleControllerBase.GetInitialCode(assembledCode);
		}

		public override void Assemble()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Each step takes a table from tablesCreator, fills it from the cache and assigns it to
		/// one Info property. Statuses and Workflow are filled without siteId, the middle six are
		/// filtered by siteId, and Objects is also filtered by controllerId.
		/// </summary>
		private void FillAssemblePageControllerProperties()
		{
			DataTable dataTable;
			
			dataTable = tablesCreator.StatusesTable;
			TablesAdaptor.FillStatusesTable(cacheDataSet, dataTable);
			assemblePageController.Info.Statuses = dataTable;

			dataTable = tablesCreator.TemplatesTable;
			TablesAdaptor.FillTemplatesTable(cacheDataSet, dataTable, siteId);
			assemblePageController.Info.Templates = dataTable;

			dataTable = tablesCreator.ContainerStatusesTable;
			TablesAdaptor.FillContainerStatusesTableForPage(cacheDataSet, dataTable, siteId);
			assemblePageController.Info.ContainerStatuses = dataTable;

			dataTable = tablesCreator.ObjectValuesTable;
			TablesAdaptor.FillObjectValuesTableForPage(cacheDataSet, dataTable, siteId);
			assemblePageController.Info.ObjectValues = dataTable;

			dataTable = tablesCreator.ThankYouPagesTable;
			TablesAdaptor.FillThankYouPagesTable(cacheDataSet, dataTable, siteId);
			assemblePageController.Info.ThankYouPages = dataTable;

			dataTable = tablesCreator.FileAttributesTable;
			TablesAdaptor.FillFileAttributesTable(cacheDataSet, dataTable, siteId);
			assemblePageController.Info.FileAttributes = dataTable;

			dataTable = tablesCreator.WorkflowTable;
			TablesAdaptor.FillWorkflowTable(cacheDataSet, dataTable);
			assemblePageController.Info.Workflow = dataTable;

			dataTable = tablesCreator.ObjectsTableForPage;
			TablesAdaptor.FillObjectsTableForPage(cacheDataSet, dataTable, siteId, controllerId);
			assemblePageController.Info.Objects = dataTable;
		}
		#endregion
	}
}
