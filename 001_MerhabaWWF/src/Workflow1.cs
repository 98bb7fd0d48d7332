/*
 * Defines a sequential workflow whose single IfElse activity runs one of four console actions
 * based on StokMiktari. Branches are tested in the order they are added: first the inclusive 10–50
 * code condition, then the named rule conditions StokSifirAltinda and StokNormal. The last branch
 * has no condition and runs when none of the others matched. The host supplies StokMiktari as a
 * creation parameter.
 */
namespace MerhabaWWF
{
    using System;
    using System.CodeDom;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.Workflow.Runtime.Hosting;

    public sealed class Workflow1 : SequentialWorkflowActivity
    {
        int _stokMiktari;

        private IfElseBranchActivity ifElseBranchActivity2;
        private IfElseBranchActivity ifElseBranchActivity1;
        private CodeActivity codeActivity1;
        private IfElseBranchActivity ifElseBranchActivity3;
        private CodeActivity codeActivity3;
        private CodeActivity codeActivity2;
        private CodeActivity codeActivity4;
        private IfElseBranchActivity ifElseBranchActivity4;
        private IfElseActivity ifElseActivity1;

        public Workflow1()
        {
            InitializeComponent();

        }

        public int StokMiktari
        {
            get { return _stokMiktari; }
            set { _stokMiktari = value; }
        }

        private void MailGonder(object sender, EventArgs e)
        {
            Console.WriteLine("Mail gönderilme işlemi");

        }

        private void AlarmVer(object sender, EventArgs e)
        {
            Console.WriteLine("Alarm verme işlemi");

        }

        private void StokNormal(object sender, EventArgs e)
        {
            Console.WriteLine("Stok normal işlemi");

        }

        private void StokFazlasi(object sender, EventArgs e)
        {
            Console.WriteLine("Stok Fazlasi");

        }

        /// <summary>
        /// The bounds are inclusive: 10 and 50 give true, while 9 and 51 give false. The 45 passed
        /// by Main selects the MailGonder branch.
        /// </summary>
        private void Stok10ile50Arasindami(object sender, ConditionalEventArgs e)
        {
            if (StokMiktari >= 10 && StokMiktari <= 50)
                e.Result = true;
            else
                e.Result = false;
        }

        /// <summary>
        /// CanModifyActivities must be true while children are added; setting it back to false at
        /// the end locks the finished activity tree.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            RuleConditionReference stokNormalCondition = new RuleConditionReference();
            RuleConditionReference stokSifirAltindaCondition = new RuleConditionReference();
            CodeCondition stokAraligiCondition = new CodeCondition();
            this.codeActivity4 = new CodeActivity();
            this.codeActivity3 = new CodeActivity();
            this.codeActivity2 = new CodeActivity();
            this.codeActivity1 = new CodeActivity();
            this.ifElseBranchActivity4 = new IfElseBranchActivity();
            this.ifElseBranchActivity3 = new IfElseBranchActivity();
            this.ifElseBranchActivity2 = new IfElseBranchActivity();
            this.ifElseBranchActivity1 = new IfElseBranchActivity();
            this.ifElseActivity1 = new IfElseActivity();

            this.codeActivity4.Name = "codeActivity4";
            this.codeActivity4.ExecuteCode += new EventHandler(this.StokFazlasi);

            this.codeActivity3.Name = "codeActivity3";
            this.codeActivity3.ExecuteCode += new EventHandler(this.StokNormal);

            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new EventHandler(this.AlarmVer);

            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new EventHandler(this.MailGonder);

            this.ifElseBranchActivity4.Activities.Add(this.codeActivity4);
            this.ifElseBranchActivity4.Name = "ifElseBranchActivity4";

            this.ifElseBranchActivity3.Activities.Add(this.codeActivity3);
            stokNormalCondition.ConditionName = "StokNormal";
            this.ifElseBranchActivity3.Condition = stokNormalCondition;
            this.ifElseBranchActivity3.Name = "ifElseBranchActivity3";

            this.ifElseBranchActivity2.Activities.Add(this.codeActivity2);
            stokSifirAltindaCondition.ConditionName = "StokSifirAltinda";
            this.ifElseBranchActivity2.Condition = stokSifirAltindaCondition;
            this.ifElseBranchActivity2.Name = "ifElseBranchActivity2";

            this.ifElseBranchActivity1.Activities.Add(this.codeActivity1);
            stokAraligiCondition.Condition += new EventHandler<ConditionalEventArgs>(this.Stok10ile50Arasindami);
            this.ifElseBranchActivity1.Condition = stokAraligiCondition;
            this.ifElseBranchActivity1.Name = "ifElseBranchActivity1";

            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity1);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity2);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity3);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity4);
            this.ifElseActivity1.Name = "ifElseActivity1";

            this.Activities.Add(this.ifElseActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;
        }

    }
}
