using System;
using System.IO;

namespace Automation
{
    public class BatchPrintAutomation
    {
        /// <summary>
        /// Both fields are COM objects bound late through dynamic, so member names are resolved
        /// only at run time.
        /// </summary>
        private dynamic _BatchPrintApplication = null;
        private dynamic _BatchPrintTask = null;

        public BatchPrintAutomation()
        {
        }

        //fold handler functions
        /// <summary>
        /// Function to invoke a method of an instance
        /// </summary>
        /// <param name="method">The name of the method</param>
        /// <param name="instance">The instance to which the method needs to invoke</param>
        /// <param name="parameters">The arguments need to pass to the method</param>
        private object InvokeMember(string method, object instance, object[] parameters)
        {
            // Binding goes through the runtime type of the instance, so a null instance fails here
            // before any member is invoked.
            Type t = instance.GetType();
            return t.InvokeMember(method, System.Reflection.BindingFlags.InvokeMethod, null, instance, parameters);
        }

        /// <summary>
        /// Function to invoke a method of an instance without any parameter
        /// </summary>
        private object InvokeMember(string method, object instance)
        {
            Type t = instance.GetType();
            return t.InvokeMember(method, System.Reflection.BindingFlags.InvokeMethod, null, instance, new object[0]);
        }

        /// <summary>
        /// Gets the properties of the instance
        /// </summary>
        private object GetProperty(string propertyName, object instance)
        {
            Type t = instance.GetType();
            return t.InvokeMember(propertyName, System.Reflection.BindingFlags.GetProperty, null, instance, new object[0]);

        }

        /// <summary>
        /// Sets the properties of the instance
        /// </summary>
        private void SetProperty(string propertyName, object instance, object value)
        {
            Type t = instance.GetType();
            t.InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, instance, new object[] { value });
        }

        //fold batch printer automation functions

        public void CreateBatchPrintTask(Object taskName)
        {
            if (_BatchPrintApplication != null)
            {
                // Does nothing until CreateBatchPrintApplication has succeeded, so call order
                // matters; a later call replaces the current task reference without closing it.
                _BatchPrintTask = _BatchPrintApplication.Tasks().New(taskName, 0);
            }
        }

        public void AddDrawing(Object fileName)
        {
            if (System.IO.File.Exists(fileName.ToString()) == true &&
                _BatchPrintTask != null )
            {
                // Only existing files are passed on; a missing path or an absent task is skipped
                // silently, with no error or return value to tell the caller.
                _BatchPrintTask.AddDrawing(fileName);
            }
        }



        public void Rearrange()
        {
            if (_BatchPrintTask != null)
            {
                _BatchPrintTask.Rearrange();
            }
        }

        public void CreateBatchPrintApplication()
        {
            string exceptionMsg = "Failed to create BatchPrint application. Check whether BatchPrint installation is correct.";

            // Returns null rather than throwing when the ProgID is not registered, which is why
            // the null check below is needed.
            Type t = System.Type.GetTypeFromProgID("BatchPrint.Application");
            if (t == null)
            {
                throw new System.Exception(exceptionMsg);
            }

            _BatchPrintApplication = Activator.CreateInstance(t);
            if (_BatchPrintApplication == null)
            {
                throw new System.Exception(exceptionMsg);
            }
        }

        public void CloseBatchPrintTask()
        {
            if (_BatchPrintTask != null)
            {
                _BatchPrintTask.Close();
                // Clearing the field makes a second close a no-op and stops AddDrawing and
                // Rearrange from using a closed task.
                _BatchPrintTask = null;
            }
        }

        public bool CloseBatchPrintApp()
        {
            // False means no application was open, so nothing was exited.
            bool ret = false;
            if (_BatchPrintApplication != null)
            {
                _BatchPrintApplication.Exit();
                _BatchPrintApplication = null;
                ret = true;
            }
            return ret;
        }

    }
}
