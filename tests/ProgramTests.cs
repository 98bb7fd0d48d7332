/*
 * Runs the two workflow programs as a user would and checks the exact text they print. Yakala
 * redirects the process-wide Console.Out to a buffer while a delegate runs, and Calistir calls an
 * assembly's entry point with given arguments inside it. The cases cover the MerhabaWWF stock
 * thresholds, the StokAkislari search for a found word, a case-differing word and a missing file,
 * and the path where the workflow terminates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Workflow.Runtime;
using Xunit;

// The tests capture Console, so they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests
{
    // Runs the code while Console writes to a buffer, and gives back what it printed.
    private static string Yakala(ThreadStart kod)
    {
        TextWriter eski = Console.Out;
        StringWriter cikti = new StringWriter();
        Console.SetOut(cikti);
        // The old writer is restored even when the code throws, so a failing test does not leave
        // later tests writing into its buffer.
        try { kod(); }
        finally { Console.SetOut(eski); }
        return cikti.ToString();
    }

    // Starts a program from its assembly's entry point, as a user starts it.
    private static string Calistir(Type programdaki, params string[] args)
    {
        // The string array is the single element of the object array, so Invoke passes it as
        // Main's one parameter instead of spreading it; with no extra arguments Main gets an empty
        // array.
        return Yakala(delegate() { programdaki.Assembly.EntryPoint.Invoke(null, new object[] { args }); });
    }

    [Fact]
    public void MerhabaWWF_45_icin_mail_gonderir()
    {
        Assert.Equal("Mail gönderilme işlemi" + Environment.NewLine, Calistir(typeof(MerhabaWWF.Workflow1)));
    }

    /// <summary>
    /// The values lie on both sides of each boundary (-1/0, 9/10, 50/51, 100/101), so both ends of
    /// every range are checked.
    /// </summary>
    [Theory]
    [InlineData(-1, "Alarm verme işlemi")]
    [InlineData(0, "Stok normal işlemi")]
    [InlineData(9, "Stok normal işlemi")]
    [InlineData(10, "Mail gönderilme işlemi")]
    [InlineData(50, "Mail gönderilme işlemi")]
    [InlineData(51, "Stok normal işlemi")]
    [InlineData(100, "Stok normal işlemi")]
    [InlineData(101, "Stok Fazlasi")]
    public void MerhabaWWF_stok_kurallari(int stokMiktari, string satir)
    {
        string cikti = Yakala(delegate()
        {
            using (WorkflowRuntime workflowRuntime = new WorkflowRuntime())
            {
                AutoResetEvent waitHandle = new AutoResetEvent(false);
                // This completion handler prints nothing, so the only captured text is what the
                // workflow's own activities write, or a termination message.
                workflowRuntime.WorkflowCompleted += delegate(object sender, WorkflowCompletedEventArgs e) { waitHandle.Set(); };
                workflowRuntime.WorkflowTerminated += delegate(object sender, WorkflowTerminatedEventArgs e)
                { Console.WriteLine(e.Exception.Message); waitHandle.Set(); };
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("StokMiktari", stokMiktari);
                workflowRuntime.CreateWorkflow(typeof(MerhabaWWF.Workflow1), parameters).Start();
                // Waiting inside Yakala keeps the redirect in place while the pool thread runs the
                // workflow and writes.
                waitHandle.WaitOne();
            }
        });
        Assert.Equal(satir + Environment.NewLine, cikti);
    }

    [Fact]
    public void StokAkislari_kelimeyi_dosyada_arar()
    {
        string dosya = Path.GetTempFileName();
        File.WriteAllText(dosya, "bir kalem iki defter");
        try
        {
            Assert.Equal("kalem " + dosya + " içinde bulunmuştur" + Environment.NewLine, Calistir(typeof(StokAkislari.Workflow1), dosya, "kalem"));
            // The text holds "kalem", yet "Kalem" is expected as not found, so the match is
            // case-sensitive.
            Assert.Equal("Kalem " + dosya + " içinde bulunamamıştır" + Environment.NewLine, Calistir(typeof(StokAkislari.Workflow1), dosya, "Kalem"));
            // A path that does not exist is expected to give the ordinary not-found line, not a
            // terminated workflow.
            Assert.Equal("kalem " + dosya + ".yok içinde bulunamamıştır" + Environment.NewLine, Calistir(typeof(StokAkislari.Workflow1), dosya + ".yok", "kalem"));
        }
        finally { File.Delete(dosya); }
    }

    [Fact]
    public void Is_akisindaki_hata_mesaji_yazilir()
    {
        string dosya = Path.GetTempFileName();
        try
        {
            // A file held open without sharing can't be read: the workflow ends through
            // WorkflowTerminated and Program prints the exception's message.
            using (new FileStream(dosya, FileMode.Open, FileAccess.Read, FileShare.None))
                Assert.Equal("Sharing violation on path " + dosya + Environment.NewLine, Calistir(typeof(StokAkislari.Workflow1), dosya, "kalem"));
        }
        finally { File.Delete(dosya); }
    }
}
