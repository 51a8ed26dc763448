/*
 * For each command-line argument, logs it at Error, then Info, then Debug through LogHelper,
 * tagged "Main".
 */
using ComputereMonitor;
namespace LogExample
{
    class Program
    {
        static void Main(string[] args)
        {
            foreach (string msg in args)
            {
                LogHelper.Error(msg, "Main");
                LogHelper.Info(msg, "Main");
                LogHelper.Debug(msg, "Main");
            }
        }
    }
}
