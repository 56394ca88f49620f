/*
 * Wraps the web-service base class so that each service call runs on a worker thread while the UI
 * thread keeps pumping messages. Each public service method hides its base counterpart with new,
 * packs its arguments into an object array and passes a private worker to StartAsyncOperation. The
 * worker unpacks the array by position, calls the service method and stores the return value in
 * operationResult or any exception in ex. StartAsyncOperation waits for the thread, restores those
 * two fields for its own call, offers a retry on time-out errors and rethrows other errors, after
 * which the public method casts operationResult to its return type. The overridden GetWebResponse
 * records each response's content length in TransferSize.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading;
using ValroLix.PublishingExplorer2.AddinController.Helpers;
using ValroLix.PublishingExplorer2.AddinController.QPWebService;

namespace ValroLix.PublishingExplorer2.AddinController.ProgressWebService
{
    /// <summary>
    /// Represents wrapper of web service with progress bar
    /// </summary>
    internal class ProgressClient : QPWebService.QPWebService
    {
        #region Private fields
        
        private Progress progress;
        /// <summary>
        /// Holds the ContentLength of the most recent response, written by GetWebResponse and
        /// readable through TransferSize; every request overwrites it.
        /// </summary>
        private int transferSize;
        /// <summary>
        /// Shared slot through which each worker thread hands its result back to the public
        /// wrapper. Workers run one at a time, and each call sets it to its own result just before
        /// it returns to the wrapper.
        /// </summary>
        private object operationResult;
        
        /// <summary>
        /// Held by each worker thread for the whole of its service call, so at most one worker
        /// touches operationResult and ex at a time; the UI thread never takes it and so is never
        /// blocked by it.
        /// </summary>
        private readonly object workerLock = new object();
        /// <summary>
        /// Shared slot for the exception caught by the current worker, null after a successful
        /// call; StartAsyncOperation resets it inside the lock and restores this call's value once
        /// the thread ends.
        /// </summary>
        private Exception ex;
        
        #endregion
        
        #region Public properties
        
        /// <summary>
        /// Gets or sets the progress bar.
        /// </summary>
        /// <value>The progress.</value>
        public Progress Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        
        /// <summary>
        /// Gets or sets the size of the transfer.
        /// </summary>
        /// <value>The size of the transfer.</value>
        public int TransferSize
        {
            get { return transferSize; }
            set { transferSize = value; }
        }
        
        #endregion
        
        #region Public methods
        
        /// <summary>
        /// Gets the web response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse r = base.GetWebResponse(request);
            // Runs on the worker thread that made the request, so the size of each transfer is
            // known by the time the public wrapper returns.
            TransferSize = (int) r.ContentLength;
            return r;
        }
        
        #endregion
        
        #region Private methods
        
        /// <summary>
        /// Starts the asynchronous operation.
        /// </summary>
        /// <param name="startProc">The start proc.</param>
        /// <param name="parameter">The parameter.</param>
        private void StartAsyncOperation(ParameterizedThreadStart startProc, object parameter)
        {
            // Both fields are cleared before every call so that an earlier call's result or error
            // never leaks into this one. The workers run one at a time, and each keeps its own
            // result and error.
            object result          = null;
            Exception error        = null;
            // The delegate writes to the captured locals result and error rather than to the
            // fields, so this call's outcome survives even if a nested call made through DoEvents
            // replaces the fields later.
            Thread t               = new Thread(delegate(object p)
            {
                // Held across the whole reset, call and copy sequence, so a second worker started
                // by a nested call cannot clear or overwrite operationResult and ex between this
                // worker's call and its copy into the locals.
                lock (workerLock)
                {
                    ex              = null;
                    operationResult = null;
                    // Runs one of the private worker methods below; each catches its own
                    // exceptions into ex, so nothing escapes the thread.
                    startProc(p);
                    result          = operationResult;
                    error           = ex;
                }
            });
            // The argument array goes to the worker unchanged, and the worker unpacks it by
            // position.
            t.Start(parameter);
            
            // Busy-waits on the UI thread and pumps messages so the editor keeps repainting while
            // the worker runs. This can re-enter the add-in; a nested call waits for this worker
            // and returns its own result.
            while (t.ThreadState != ThreadState.Stopped)
            {
                Application.DoEvents();
            }
            // The thread has reached Stopped, so result and error are final; any nested call made
            // during DoEvents ran to completion on this thread before the loop ended, so these
            // fields now hold this call's outcome until the public wrapper reads them.
            operationResult = result;
            ex              = error;
            
            if (ex != null)
            {
                // A time-out is recognized only by text: a message containing both "time" and
                // "out" in lowercase, such as "The operation has timed out", qualifies, and the
                // user then picks OK to retry or Cancel to have the error rethrown.
                if (ex.Message.IndexOf("time") >= 0 &&
                    ex.Message.IndexOf("out") >= 0 &&
                    DialogResult.OK == MessageBox.Show(Resources.RequestTimeOut, Resources.Error, MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
                {
                    // The retry starts a new worker with the same argument array and leaves its
                    // result in operationResult; returning here keeps the old error from being
                    // thrown as well.
                    StartAsyncOperation(startProc, parameter);
                    return;
                }
                
                // Reached for any error that is not a time-out or when the user picks Cancel, so
                // the public wrapper never reads operationResult after a failure.
                throw ex;
            }
        }
        
        /// <summary>
        /// Index 0 and 1 are unboxed as decimal and index 2 is cast to DataSet, so the array built
        /// by the public method must keep that order and those types. Like every worker here, it
        /// records any exception in ex, because an unhandled exception on a worker thread would end
        /// the process.
        /// </summary>
        private void ChangeObjectType(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.ChangeObjectType((decimal)paramArr[0], (decimal)paramArr[1], (DataSet)paramArr[2]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        /// <summary>
        /// Hides the base method with new, so only callers holding a ProgressClient reference get
        /// the threaded version; a call made through a QPWebService reference goes straight to the
        /// base method.
        /// </summary>
        public new DataSet ChangeObjectType(Decimal objectId, Decimal newObjectTypeId, DataSet objectParameters)
        {
            StartAsyncOperation(ChangeObjectType, new object[] { objectId, newObjectTypeId, objectParameters });
            // Reached only when StartAsyncOperation returns normally, because on error that method
            // throws, so this cast never sees a failed call's result.
            return (DataSet)operationResult;
        }
        
        private void GetFormatDefaultValue(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.GetFormatDefaultValue((string)paramArr[0], (decimal)paramArr[1], (string)paramArr[2]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new string GetFormatDefaultValue(string hierarchyElementName, Decimal id, string formatColumnName)
        {
            StartAsyncOperation(GetFormatDefaultValue, new object[] { hierarchyElementName, id, formatColumnName });
            return (string)operationResult;
        }
        
        /// <summary>
        /// This worker only calls the service, so operationResult keeps the null it was given
        /// before the call.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
        private void PromotePageObjectToTemplateLevel(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                base.PromotePageObjectToTemplateLevel((decimal)paramArr[0]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        /// <summary>
        /// Returns nothing, but failures still surface as the exception rethrown by
        /// StartAsyncOperation.
        /// </summary>
        public new void PromotePageObjectToTemplateLevel(decimal objectId)
        {
            StartAsyncOperation(PromotePageObjectToTemplateLevel, new object[] { objectId });
        }

        private void DeleteElement(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                // There is no base qualifier here: the two-argument call resolves to the inherited
                // overload, since this class declares only the one-argument worker and the
                // three-argument wrapper.
                operationResult = DeleteElement((string) paramArr[0], (decimal) paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Scope = "member", 
         Target = "ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressClient.DeleteElement(System.String,System.Decimal,System.Boolean&):System.Boolean", MessageId = "2#")]
        public new bool DeleteElement(string hierarchyElementName, Decimal id, out bool needReloadParent)
        {
            // Only the name and id are sent; needReloadParent comes back inside the result rather
            // than as an argument.
            StartAsyncOperation(DeleteElement, new object[] { hierarchyElementName, id });
            
            // The result is split into the out flag and the return value; for example, a result
            // with SuccessDeleted true and NeedReloadParent false gives needReloadParent = false
            // and returns true.
            DeleteCompletedOperationParam dcop = (DeleteCompletedOperationParam)operationResult;
            needReloadParent = dcop.NeedReloadParent;
            return dcop.SuccessDeleted;
        }
        
        private void GetElementInfoPageLocation(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[]) parameter;
                operationResult = base.GetElementInfoPageLocation((string) paramArr[0], (decimal[]) paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        /// <summary>
        /// The ids array travels as one element of the argument array rather than spread out, so
        /// the worker casts index 1 straight back to decimal[].
        /// </summary>
        public new string GetElementInfoPageLocation(string hierarchyElementName, Decimal[] ids)
        {
            StartAsyncOperation(GetElementInfoPageLocation, new object[] { hierarchyElementName, ids });
            return ((string)operationResult);
        }

        private void GetOpenFormatHistoryPageLocation(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.GetOpenFormatHistoryPageLocation((string)paramArr[0], (decimal[])paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new string GetOpenFormatHistoryPageLocation(string hierarchyElementName, Decimal[] ids)
        {
            StartAsyncOperation(GetOpenFormatHistoryPageLocation, new object[] { hierarchyElementName, ids });
            return ((string)operationResult);
        }

        [SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
        private void CreateElement(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.CreateElement((DataSet)paramArr[0], (bool)paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new Decimal CreateElement(DataSet ds, bool copyDefaultFormat)
        {
            StartAsyncOperation(CreateElement, new object[] { ds, copyDefaultFormat });
            // Unboxing needs the stored object to be a boxed decimal, and the worker stores
            // exactly what base.CreateElement returned.
            return (Decimal)operationResult;
        }

        private void GetPreview(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.GetPreview((string)paramArr[0], (decimal)paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new string GetPreview(string hierarchyElementName, Decimal id)
        {
            StartAsyncOperation(GetPreview, new object[] { hierarchyElementName, id });
            return (string)operationResult;
        }                
        
        [SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
        private void GetBinDlls(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.GetBinDlls((decimal)paramArr[0]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new SiteBinDll[] GetBinDlls(Decimal siteId)
        {
            StartAsyncOperation(GetBinDlls, new object[] { siteId });
            return (SiteBinDll[])operationResult;
        }
        
        [SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
        private void GetAppFolders(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.GetAppFolders((decimal)paramArr[0]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        /// <summary>
        /// Mirrors GetBinDlls in signature and return type and differs only in which service method
        /// its worker calls.
        /// </summary>
        public new SiteBinDll[] GetAppFolders(Decimal siteId)
        {
            StartAsyncOperation(GetAppFolders, new object[] { siteId });
            return (SiteBinDll[])operationResult;
        }
        
        /// <summary>
        /// Takes no arguments, and the empty array that GetUserId passes is ignored; the parameter
        /// exists only to match ParameterizedThreadStart.
        /// </summary>
        private void GetUserId(object parameter)
        {
            try
            {
                operationResult = base.GetUserId();
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new decimal GetUserId()
        {
            StartAsyncOperation(GetUserId, new object[] { });
            return (decimal)operationResult;
        }

        private void GetAllHierarchy(object parameter)
        {
            try
            {
                operationResult = base.GetAllHierarchy();
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new DataSet GetAllHierarchy()
        {
            StartAsyncOperation(GetAllHierarchy, new object[] { });
            return (DataSet)operationResult;
        }
        
        [SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
        private void GetLatestVersion(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.GetLatestVersion((OperationEntryPoint[]) paramArr[0]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        /// <summary>
        /// The whole OperationEntryPoint array travels as index 0 of the argument array.
        /// </summary>
        public new DataSet GetLatestVersion(OperationEntryPoint[] operationPoints)
        {
            StartAsyncOperation(GetLatestVersion, new object[] { operationPoints });
            return (DataSet)operationResult;
        }
        
        private void CheckOut(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.CheckOut((OperationEntryPoint[]) paramArr[0], (bool) paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new DataSet CheckOut(OperationEntryPoint[] operationPoints, bool returnData)
        {
            StartAsyncOperation(CheckOut, new object[] { operationPoints, returnData });
            return (DataSet)operationResult;
        }

        private void UndoCheckOut(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                operationResult = base.UndoCheckOut((OperationEntryPoint[]) paramArr[0], (bool) paramArr[1]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        public new DataSet UndoCheckOut(OperationEntryPoint[] operationPoints, bool returnData)
        {
            StartAsyncOperation(UndoCheckOut, new object[] { operationPoints, returnData });
            return (DataSet)operationResult;
        }

        
        /// <summary>
        /// Like PromotePageObjectToTemplateLevel, this calls a service method with no result, so
        /// operationResult stays null.
        /// </summary>
        private void CheckIn(object parameter)
        {
            try
            {
                Object[] paramArr = (Object[])parameter;
                base.CheckIn((DataSet)paramArr[0], (OperationEntryPoint[])paramArr[1], (bool) paramArr[2]);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }
        
        /// <summary>
        /// Arguments are packed as DataSet, entry points and flag, which is the order the worker
        /// unpacks at index 0, 1 and 2.
        /// </summary>
        public new void CheckIn(DataSet ds, OperationEntryPoint[] operationPoints, bool keepCheckOut)
        {
            StartAsyncOperation(CheckIn, new object[] { ds, operationPoints, keepCheckOut });
        }
        
        #endregion
    }
}
