/*
 * Checks whether the text file at DosyaAdresi contains ArananKelime and stores a Turkish result
 * sentence in AramaSonucu. The workflow's only activity is an IfElseActivity whose first branch
 * runs when ArananKelimeVarmi sets true, and whose second branch otherwise writes the not-found
 * sentence.
 */
using System;
using System.IO;
using System.Workflow.Activities;

namespace StokAkislari
{
    public sealed class Workflow1 : SequentialWorkflowActivity
    {
        private string _dosyaAdresi;
        private string _arananKelime;
        private string _aramaSonucu;
        private CodeActivity codeActivity1;
        private CodeActivity codeActivity2;
        private IfElseBranchActivity ifElseBranchActivity2;
        private IfElseBranchActivity ifElseBranchActivity1;
        private IfElseActivity ifElseActivity1;

        public string AramaSonucu
        {
            get { return _aramaSonucu; }
            set { _aramaSonucu = value; }
        }

        public string ArananKelime
        {
            get { return _arananKelime; }
            set { _arananKelime = value; }
        }

        public string DosyaAdresi
        {
            get { return _dosyaAdresi; }
            set { _dosyaAdresi = value; }
        }

        public Workflow1()
        {
            InitializeComponent();
        }


        // Methodlar
        private void ArananKelimeVarmi(object sender, ConditionalEventArgs e)
        {
            // A missing file sets the condition false rather than throwing, so the not-found
            // branch runs.
            if (File.Exists(this.DosyaAdresi))
            {
                using (System.IO.StreamReader metinDosyasi = new System.IO.StreamReader(this.DosyaAdresi))
                {
                    string metinDosyasiIcerigi = metinDosyasi.ReadToEnd();
                    // The match is case-sensitive and ordinal, and a null ArananKelime throws
                    // ArgumentNullException.
                    e.Result = metinDosyasiIcerigi.Contains(this.ArananKelime);
                }
            }
            else
                e.Result = false;
        }



        // Değerleri atmak için gerekli methodların çalışacağı islative
        private void ArananBilgiVar(object sender, EventArgs e)
        {
            // With ArananKelime "stok" and DosyaAdresi "a.txt" this yields "stok a.txt içinde
            // bulunmuştur".
            this.AramaSonucu =this.ArananKelime+ " " + this.DosyaAdresi + " " + "içinde bulunmuştur";
        }

        private void ArananBilgiYok(object sender, EventArgs e)
        {
            this.AramaSonucu = this.ArananKelime + " " + this.DosyaAdresi + " " + "içinde bulunamamıştır";
        }

        /// <summary>
        /// Branches are evaluated in the order they are added, so the conditionless second branch
        /// acts as the else case.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            CodeCondition codeCondition1 = new CodeCondition();
            this.codeActivity2 = new CodeActivity();
            this.codeActivity1 = new CodeActivity();
            this.ifElseBranchActivity2 = new IfElseBranchActivity();
            this.ifElseBranchActivity1 = new IfElseBranchActivity();
            this.ifElseActivity1 = new IfElseActivity();
            // 
            // codeActivity2
            // 
            this.codeActivity2.Name = "codeActivity2";
            this.codeActivity2.ExecuteCode += new EventHandler(this.ArananBilgiYok);
            // 
            // codeActivity1
            // 
            this.codeActivity1.Name = "codeActivity1";
            this.codeActivity1.ExecuteCode += new EventHandler(this.ArananBilgiVar);
            // 
            // ifElseBranchActivity2
            // 
            this.ifElseBranchActivity2.Activities.Add(this.codeActivity2);
            this.ifElseBranchActivity2.Name = "ifElseBranchActivity2";
            // 
            // ifElseBranchActivity1
            // 
            this.ifElseBranchActivity1.Activities.Add(this.codeActivity1);
            codeCondition1.Condition += new EventHandler<ConditionalEventArgs>(this.ArananKelimeVarmi);
            this.ifElseBranchActivity1.Condition = codeCondition1;
            this.ifElseBranchActivity1.Name = "ifElseBranchActivity1";
            // 
            // ifElseActivity1
            // 
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity1);
            this.ifElseActivity1.Activities.Add(this.ifElseBranchActivity2);
            this.ifElseActivity1.Name = "ifElseActivity1";
            // 
            // Workflow1
            // 
            this.Activities.Add(this.ifElseActivity1);
            this.Name = "Workflow1";
            this.CanModifyActivities = false;
        }
    }
}
