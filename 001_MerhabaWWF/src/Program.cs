/*
 * Starts the workflow runtime, runs one Workflow1 instance with StokMiktari set to 45, and blocks
 * until that instance completes or is terminated. Both event handlers signal the same
 * AutoResetEvent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Runtime;


namespace MerhabaWWF
{
    class Program
    {
        static void Main(string[] args)
        {
            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                AutoResetEvent waitHandle = new AutoResetEvent(false);
                workflowRuntime.WorkflowCompleted += delegate(object sender, WorkflowCompletedEventArgs e)
                { waitHandle.Set(); };
                workflowRuntime.WorkflowTerminated += delegate(object sender, WorkflowTerminatedEventArgs e)
                { Console.WriteLine(e.Exception.Message); waitHandle.Set(); };

                // The runtime assigns each key to the workflow's public property of the same name,
                // so StokMiktari becomes 45.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // Set parameters in the initial state dictionary
                parameters.Add("StokMiktari", 45);

                WorkflowInstance workflow = workflowRuntime.CreateWorkflow(typeof(MerhabaWWF.Workflow1), parameters);
                
                workflow.Start();
                
                // Without this wait, Main would dispose the runtime while the instance was still
                // running on another thread.
                waitHandle.WaitOne();
            }

        }
    }
}
