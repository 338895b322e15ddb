// Stand-in for the BatchPrint application's COM automation server (ProgID BatchPrint.Application),
// so that the library's calls can run without Windows. It holds only what the calls give it;
// they pass their arguments as object, as to a COM server, so its members take object too.
using System.Collections.Generic;
using System.IO;

namespace BatchPrint
{
    public class Application
    {
        private readonly TaskList _tasks = new TaskList();
        public bool Exited;

        public TaskList Tasks()
        {
            return _tasks;
        }

        public void Exit()
        {
            Exited = true;
        }
    }

    public class TaskList : List<PrintTask>
    {
        public PrintTask New(object name, int mode)
        {
            PrintTask task = new PrintTask { Name = name.ToString() };
            Add(task);
            return task;
        }
    }

    public class PrintTask
    {
        public string Name;
        public readonly List<string> Drawings = new List<string>();
        public bool Closed;

        public void AddDrawing(object fileName)
        {
            Drawings.Add(fileName.ToString());
        }

        public void Rearrange()
        {
            Drawings.Sort((a, b) => string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)));
        }

        public void Close()
        {
            Closed = true;
        }
    }
}
