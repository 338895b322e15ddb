/*
 * Tests BatchPrintAutomation against an in-memory BatchPrint.Application that records tasks,
 * drawings and closing, set into the automation's private _BatchPrintApplication field by
 * reflection. Each test gets a fresh temp directory of empty drawing files, removed by Dispose.
 * Tests call in a caller's order: create task, add drawings, rearrange, close task, exit.
 */
using System;
using System.IO;
using System.Reflection;
using Automation;
using Xunit;

public class BatchPrintAutomationTests : IDisposable
{
    /// <summary>
    /// xUnit builds one instance per test, so each test gets its own directory.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    private readonly BatchPrint.Application _app = new BatchPrint.Application();
    private readonly BatchPrintAutomation _automation = new BatchPrintAutomation();

    public BatchPrintAutomationTests()
    {
        // Linux has no COM activation: hand the stand-in in where CreateBatchPrintApplication would.
        typeof(BatchPrintAutomation).GetField("_BatchPrintApplication", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(_automation, _app);
    }

    public void Dispose()
    {
        // Recursive delete also removes the files written by Drawing.
        Directory.Delete(_dir, true);
    }

    private string Drawing(string name)
    {
        string path = Path.Combine(_dir, name);
        // The file must exist for AddDrawing to pass it on; empty content is enough here.
        File.WriteAllText(path, "");
        return path;
    }

    [Fact]
    public void CreateBatchPrintApplicationFailsWhenBatchPrintIsNotInstalled()
    {
        // A fresh automation attempts real COM activation, which fails here; the test expects this
        // exact message.
        Exception e = Assert.Throws<Exception>(() => new BatchPrintAutomation().CreateBatchPrintApplication());
        Assert.Equal("Failed to create BatchPrint application. Check whether BatchPrint installation is correct.", e.Message);
    }

    [Fact]
    public void CreateBatchPrintTaskMakesANamedTask()
    {
        _automation.CreateBatchPrintTask("plots");
        Assert.Equal("plots", Assert.Single(_app.Tasks()).Name);
    }

    [Fact]
    public void AddDrawingPassesOnExistingFilesOnly()
    {
        _automation.CreateBatchPrintTask("plots");
        string first = Drawing("a.dwg"), second = Drawing("b.dwg");
        _automation.AddDrawing(first);
        // The missing path is dropped, so the task holds first then second, in call order.
        _automation.AddDrawing(Path.Combine(_dir, "missing.dwg"));
        _automation.AddDrawing(second);
        Assert.Equal(new[] { first, second }, _app.Tasks()[0].Drawings);
    }

    [Fact]
    public void RearrangeOrdersTheDrawingsByFileName()
    {
        _automation.CreateBatchPrintTask("plots");
        string first = Drawing("a.dwg"), second = Drawing("b.dwg");
        // Added in reverse: ordinal file-name sorting turns b.dwg, a.dwg into a.dwg, b.dwg.
        _automation.AddDrawing(second);
        _automation.AddDrawing(first);
        _automation.Rearrange();
        Assert.Equal(new[] { first, second }, _app.Tasks()[0].Drawings);
    }

    [Fact]
    public void CloseBatchPrintTaskClosesTheTaskOnce()
    {
        _automation.CreateBatchPrintTask("plots");
        _automation.CloseBatchPrintTask();
        // This drawing must not reach the closed task, and the second close must not fail.
        _automation.AddDrawing(Drawing("a.dwg"));
        _automation.CloseBatchPrintTask();
        Assert.True(_app.Tasks()[0].Closed);
        Assert.Empty(_app.Tasks()[0].Drawings);
    }

    [Fact]
    public void CloseBatchPrintAppExitsTheOpenApplicationOnly()
    {
        Assert.True(_automation.CloseBatchPrintApp());
        Assert.True(_app.Exited);
        // After exiting, a second call reports false.
        Assert.False(_automation.CloseBatchPrintApp());
    }

    [Fact]
    public void TaskJobsDoNothingWithoutAnApplication()
    {
        // No application is injected; the calls must not throw.
        BatchPrintAutomation automation = new BatchPrintAutomation();
        automation.CreateBatchPrintTask("plots");
        automation.AddDrawing(Drawing("a.dwg"));
        automation.Rearrange();
        automation.CloseBatchPrintTask();
        Assert.False(automation.CloseBatchPrintApp());
    }
}
