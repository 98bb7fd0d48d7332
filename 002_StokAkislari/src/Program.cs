/*
 * Runs StokAkislari.Workflow1 once, with the first argument as the file path and the second as the
 * search word, then prints either its AramaSonucu output or the message of the exception that
 * terminated it. Fewer than two arguments fail with IndexOutOfRangeException before any workflow
 * is created.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Runtime;


namespace StokAkislari
{
    class Program
    {
        static void Main(string[] args)
        {
            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                AutoResetEvent waitHandle = new AutoResetEvent(false);
                workflowRuntime.WorkflowCompleted += delegate(object sender, WorkflowCompletedEventArgs e)
                { Console.WriteLine(e.OutputParameters["AramaSonucu"]); waitHandle.Set(); };
                workflowRuntime.WorkflowTerminated += delegate(object sender, WorkflowTerminatedEventArgs e)
                { Console.WriteLine(e.Exception.Message); waitHandle.Set(); };

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("DosyaAdresi", args[0]);
                parameters.Add("ArananKelime", args[1]);

                WorkflowInstance workflow = workflowRuntime.CreateWorkflow(typeof(StokAkislari.Workflow1), parameters);

                workflow.Start();

                // Start returns before the workflow runs, so Main blocks here until one of the two
                // handlers signals. Leaving the using block sooner would dispose the runtime
                // first.
                waitHandle.WaitOne();
            }

        }
    }
}
