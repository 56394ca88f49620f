/*
 * Wraps an AssembleTemplateObjectsController for one template controller of a site and feeds it
 * tables filled from the shared cache DataSet. The constructor fills the template constructor
 * table and builds the controller from that table's first row. It then fills the lookup tables and
 * stores each one on the controller's Info. The path properties read Info.Paths and give an empty
 * string when no controller is set. Controller and format code both come from GetControlCode on a
 * DataRow, and initial code goes to the static base helper.
 */
using System;
using System.Data;
using QA_Assembling;

namespace ValroLix.PublishingExplorer2.AddinController
{
	class AssembleTemplateControllerWrapper : AssembleControllerWrapperBase
	{
		private AssembleTemplateObjectsController assembleTemplateController;

		public AssembleTemplateControllerWrapper(DataSet cacheDataSet, TablesCreator tablesCreator,
			short siteId, short controllerId, string siteDNS, string siteVirtualRoot, string siteDirectory,
			string siteAssemblyFilesLocation)
			: base(cacheDataSet, tablesCreator, siteId, controllerId, siteDNS, siteVirtualRoot, siteDirectory,
			siteAssemblyFilesLocation)
		{
			DataTable constructorTable = tablesCreator.ConstructorTableForTemplate;
			// Fills the table object that tablesCreator hands out with this controller's id and
			// the site's DNS, virtual root, directory and assembly location.
			TablesAdaptor.FillConstructorTableForTemplate(cacheDataSet, constructorTable, controllerId, siteDNS, siteVirtualRoot,
				siteDirectory, siteAssemblyFilesLocation);
			// Only the first row is used, so the fill must leave at least one row; an empty table
			// throws IndexOutOfRangeException here.
			assembleTemplateController = new AssembleTemplateObjectsController((int) controllerId, constructorTable.Rows[0]);
			// Runs after the controller exists, because every table it fills is stored on
			// assembleTemplateController.Info.
			FillAssembleTemplateControllerProperties();
		}

		public override string ControlsFolderName
		{
			get
			{
				return assembleTemplateController == null ? string.Empty : assembleTemplateController.Info.Paths.TemplateControlsFolderName;
			}
		}

		public override string ControlsFolderPath
		{
			get
			{
				return assembleTemplateController == null ? string.Empty : assembleTemplateController.Info.Paths.TemplateControlsPath;
			}
		}

		public override string SourceFilesFolderName
		{
			get
			{
				return assembleTemplateController == null ? string.Empty : assembleTemplateController.Info.Paths.TemplateFolder;
			}
		}

		public override string SourceFilesFolderPath
		{
			get
			{
				return assembleTemplateController == null ? string.Empty : assembleTemplateController.Info.Paths.TemplateFolderPath;
			}
		}

		public override Code GetControllerCode()
		{
			// Data is assigned before TemplateRow is read so that the row comes from this table.
			// GetFormatCode fills this same table object, so the row read here depends on the last
			// fill.
			assembleTemplateController.Info.Controls.Data = tablesCreator.ControlsDataTableForTemplate;
			DataRow ctRow = assembleTemplateController.Info.Controls.TemplateRow;
			return assembleTemplateController.GetControlCode(ctRow);
		}

		public override InitialCode GetControllerInitialCode(Code assembledCode)
		{
			return AssembleControllerBase.GetInitialCode(assembledCode);
		}

		public override Code GetFormatCode(short formatId)
		{
			DataTable controlsDataTable = tablesCreator.ControlsDataTableForTemplate;
			// Refills the shared template controls table for the given format id, then builds code
			// from its first row; an empty result throws on Rows[0].
			TablesAdaptor.FillControlsDataTableForTemplate(cacheDataSet, controlsDataTable, formatId);
			DataRow formatRow = controlsDataTable.Rows[0];
			return assembleTemplateController.GetControlCode(formatRow);
		}

		public override InitialCode GetFormatInitialCode(Code assembledCode)
		{
			return AssembleControllerBase.GetInitialCode(assembledCode);
		}

		public override void Assemble()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Each step fills a table from the cache and stores it on Info. Statuses and workflow are
		/// not filtered by site, the other tables use siteId, and the objects table also uses
		/// controllerId.
		/// </summary>
		private void FillAssembleTemplateControllerProperties()
		{
			DataTable statuses = tablesCreator.StatusesTable;
			TablesAdaptor.FillStatusesTable(cacheDataSet, statuses);
			assembleTemplateController.Info.Statuses = statuses;

			DataTable templates = tablesCreator.TemplatesTable;
			TablesAdaptor.FillTemplatesTable(cacheDataSet, templates, siteId);
			assembleTemplateController.Info.Templates = templates;

			DataTable containerStatuses = tablesCreator.ContainerStatusesTable;
			TablesAdaptor.FillContainerStatusesTableForTemplate(cacheDataSet, containerStatuses, siteId);
			assembleTemplateController.Info.ContainerStatuses = containerStatuses;

			DataTable objectValues = tablesCreator.ObjectValuesTable;
			TablesAdaptor.FillObjectValuesTableForTemplate(cacheDataSet, objectValues, siteId);
			assembleTemplateController.Info.ObjectValues = objectValues;

			DataTable thankYouPages = tablesCreator.ThankYouPagesTable;
			TablesAdaptor.FillThankYouPagesTable(cacheDataSet, thankYouPages, siteId);
			assembleTemplateController.Info.ThankYouPages = thankYouPages;

			DataTable fileAttributes = tablesCreator.FileAttributesTable;
			TablesAdaptor.FillFileAttributesTable(cacheDataSet, fileAttributes, siteId);
			assembleTemplateController.Info.FileAttributes = fileAttributes;

			DataTable workflow = tablesCreator.WorkflowTable;
			TablesAdaptor.FillWorkflowTable(cacheDataSet, workflow);
			assembleTemplateController.Info.Workflow = workflow;

			DataTable objects = tablesCreator.ObjectsTableForTemplate;
			TablesAdaptor.FillObjectsTableForTemplate(cacheDataSet, objects, siteId, controllerId);
			assembleTemplateController.Info.Objects = objects;
		}
	}
}
