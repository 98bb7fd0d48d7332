// Stand-in for Windows Workflow Foundation 3 (System.Workflow.*), which can't be had on this
// machine: only the members that this project's files call, doing the real work.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Workflow.ComponentModel;
using System.Xml.Linq;

namespace System.Workflow.ComponentModel
{
    public abstract class Activity
    {
        private string name;
        internal Activity Parent;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// This Execute is synchronous, takes no context and returns nothing. WF3's Execute takes
        /// an ActivityExecutionContext and returns an ActivityExecutionStatus, so an activity there
        /// can report that it is still executing. Here every activity finishes inside the call.
        /// </summary>
        internal abstract void Execute();
    }

    /// <summary>
    /// Makes its owner the parent of each activity added, so a condition can find its workflow.
    /// </summary>
    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Activity item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// Runs its activities in order.
    /// </summary>
    public abstract class CompositeActivity : Activity
    {
        private readonly ActivityCollection activities;
        private bool canModifyActivities;

        protected CompositeActivity()
        {
            activities = new ActivityCollection(this);
        }

        public ActivityCollection Activities
        {
            get { return activities; }
        }

        /// <summary>
        /// The flag is only stored, and adding to Activities succeeds whatever its value. WF3
        /// throws InvalidOperationException on a change to Activities while CanModifyActivities is
        /// false.
        /// </summary>
        protected internal bool CanModifyActivities
        {
            get { return canModifyActivities; }
            set { canModifyActivities = value; }
        }

        internal override void Execute()
        {
            foreach (Activity activity in activities)
                activity.Execute();
        }
    }

    public abstract class ActivityCondition
    {
        internal abstract bool Evaluate(Activity activity);
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    // Workflow1.cs names these namespaces in using lines; a namespace is seen only where it holds a type.
    internal sealed class NamespaceHolder { }
}

namespace System.Workflow.ComponentModel.Serialization
{
    internal sealed class NamespaceHolder { }
}

namespace System.Workflow.Runtime.Hosting
{
    internal sealed class NamespaceHolder { }
}

namespace System.Workflow.Activities
{
    public class SequentialWorkflowActivity : CompositeActivity
    {
    }

    public sealed class IfElseBranchActivity : CompositeActivity
    {
        private ActivityCondition condition;

        /// <summary>
        /// A branch with no condition is the else branch.
        /// </summary>
        public ActivityCondition Condition
        {
            get { return condition; }
            set { condition = value; }
        }
    }

    /// <summary>
    /// Runs the first branch whose condition is true, and no other.
    /// </summary>
    public sealed class IfElseActivity : CompositeActivity
    {
        internal override void Execute()
        {
            foreach (IfElseBranchActivity branch in Activities)
            {
                if (branch.Condition == null || branch.Condition.Evaluate(branch))
                {
                    branch.Execute();
                    return;
                }
            }
        }
    }

    public sealed class CodeActivity : Activity
    {
        public event EventHandler ExecuteCode;

        internal override void Execute()
        {
            if (ExecuteCode != null)
                ExecuteCode(this, EventArgs.Empty);
        }
    }

    public sealed class ConditionalEventArgs : EventArgs
    {
        private bool result;

        public bool Result
        {
            get { return result; }
            set { result = value; }
        }
    }

    public sealed class CodeCondition : ActivityCondition
    {
        public event EventHandler<ConditionalEventArgs> Condition;

        internal override bool Evaluate(Activity activity)
        {
            ConditionalEventArgs e = new ConditionalEventArgs();
            if (Condition != null)
                Condition(activity, e);
            return e.Result;
        }
    }
}

namespace System.Workflow.Activities.Rules
{
    /// <summary>
    /// Names a condition in the rules file of the workflow that holds the activity: the resource
    /// "&lt;namespace&gt;.&lt;class&gt;.rules" embedded in the workflow type's own assembly.
    /// </summary>
    public sealed class RuleConditionReference : ActivityCondition
    {
        private static readonly XNamespace RulesNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";
        private string conditionName;

        public string ConditionName
        {
            get { return conditionName; }
            set { conditionName = value; }
        }

        internal override bool Evaluate(Activity activity)
        {
            Activity workflow = activity;
            while (workflow.Parent != null)
                workflow = workflow.Parent;
            Type workflowType = workflow.GetType();
            string resourceName = workflowType.FullName + ".rules";
            using (Stream rules = workflowType.Assembly.GetManifestResourceStream(resourceName))
            {
                if (rules == null)
                    throw new InvalidOperationException("No embedded resource " + resourceName);
                XElement condition = XElement.Load(rules).Descendants(RulesNamespace + "RuleExpressionCondition")
                    .FirstOrDefault(delegate(XElement c) { return (string)c.Attribute("Name") == conditionName; });
                if (condition == null)
                    throw new InvalidOperationException("No rule condition " + conditionName + " in " + resourceName);
                return (bool)Value(Child(condition, "Expression"), workflow);
            }
        }

        // The one expression inside the property element Owner.part, such as CodeBinaryOperatorExpression.Left.
        private static XElement Child(XElement owner, string part)
        {
            return owner.Element(owner.Name.Namespace + (owner.Name.LocalName + "." + part)).Elements().Single();
        }

        /// <summary>
        /// Only this references, property references, primitive values and the LessThan and
        /// LessThanOrEqual operators are handled, and anything else throws NotSupportedException.
        /// WF3 rule conditions also evaluate the other CodeDom expressions and binary operators.
        /// </summary>
        private static object Value(XElement expression, Activity workflow)
        {
            switch (expression.Name.LocalName)
            {
                case "CodeThisReferenceExpression":
                    return workflow;
                case "CodePropertyReferenceExpression":
                    object target = Value(Child(expression, "TargetObject"), workflow);
                    return target.GetType().GetProperty((string)expression.Attribute("PropertyName")).GetValue(target, null);
                case "CodePrimitiveExpression":
                    // The value is an element such as <ns1:Int32 xmlns:ns1="clr-namespace:System;Assembly=...">0</ns1:Int32>.
                    XElement typed = Child(expression, "Value");
                    string clrNamespace = typed.Name.NamespaceName.Split(':', ';')[1];
                    Type type = Type.GetType(clrNamespace + "." + typed.Name.LocalName, true);
                    return Convert.ChangeType(typed.Value, type, CultureInfo.InvariantCulture);
                case "CodeBinaryOperatorExpression":
                    IComparable left = (IComparable)Value(Child(expression, "Left"), workflow);
                    int order = left.CompareTo(Value(Child(expression, "Right"), workflow));
                    switch ((string)expression.Attribute("Operator"))
                    {
                        case "LessThan": return order < 0;
                        case "LessThanOrEqual": return order <= 0;
                    }
                    break;
            }
            throw new NotSupportedException(expression.ToString());
        }
    }
}

namespace System.Workflow.Runtime
{
    public sealed class WorkflowRuntime : IDisposable
    {
        private volatile bool stopped;

        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;

        /// <summary>
        /// Sets each entry on the workflow's public property of that name.
        /// </summary>
        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            Activity workflow = (Activity)Activator.CreateInstance(workflowType);
            foreach (KeyValuePair<string, object> argument in namedArgumentValues)
            {
                PropertyInfo property = workflowType.GetProperty(argument.Key);
                if (property == null)
                    throw new ArgumentException(workflowType.FullName + " has no property " + argument.Key);
                property.SetValue(workflow, argument.Value, null);
            }
            return new WorkflowInstance(this, workflow);
        }

        internal void Run(Activity workflow)
        {
            if (stopped)
                return;
            try
            {
                workflow.Execute();
            }
            catch (Exception exception)
            {
                if (WorkflowTerminated != null)
                    WorkflowTerminated(this, new WorkflowTerminatedEventArgs(exception));
                return;
            }
            // The workflow's own public properties are its outputs.
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            foreach (PropertyInfo property in workflow.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (property.CanRead)
                    outputs.Add(property.Name, property.GetValue(workflow, null));
            if (WorkflowCompleted != null)
                WorkflowCompleted(this, new WorkflowCompletedEventArgs(outputs));
        }

        /// <summary>
        /// Stops the runtime: a workflow that has not begun to run by now does not run.
        /// </summary>
        public void Dispose()
        {
            stopped = true;
        }
    }

    public sealed class WorkflowInstance
    {
        private readonly WorkflowRuntime runtime;
        private readonly Activity workflow;

        internal WorkflowInstance(WorkflowRuntime runtime, Activity workflow)
        {
            this.runtime = runtime;
            this.workflow = workflow;
        }

        /// <summary>
        /// Runs the workflow on a pool thread and returns at once.
        /// </summary>
        public void Start()
        {
            ThreadPool.QueueUserWorkItem(delegate(object state) { runtime.Run(workflow); });
        }
    }

    public sealed class WorkflowCompletedEventArgs : EventArgs
    {
        private readonly Dictionary<string, object> outputParameters;

        internal WorkflowCompletedEventArgs(Dictionary<string, object> outputParameters)
        {
            this.outputParameters = outputParameters;
        }

        public Dictionary<string, object> OutputParameters
        {
            get { return outputParameters; }
        }
    }

    public sealed class WorkflowTerminatedEventArgs : EventArgs
    {
        private readonly Exception exception;

        internal WorkflowTerminatedEventArgs(Exception exception)
        {
            this.exception = exception;
        }

        public Exception Exception
        {
            get { return exception; }
        }
    }
}
