using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace AeroGlass.Tests
{
/// <summary>
/// The runner's own entry point with a pause at the end: as it returns, the runner has the thread
/// pool start a timer, and Mono aborts when it shuts down while that timer starts.
/// </summary>
static class Program
{
static int Main(string[] args)
    {
    int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
    Thread.Sleep(200);
    return result;
    }
}
}
