/*
 * Runs one symbol from the command-line arguments and prints its description; any failure is
 * printed to standard error and the program exits with 1.
 */
using System;

namespace SymbolRunner
{
    public static class Program
    {
        /// <summary>dotnet run --project example -- &lt;Symbol&gt; &lt;PDB&gt; [Name=value ...]</summary>
        public static int Main(string[] args)
        {
            try
            {
                Console.Write(Runner.Describe(Runner.Evaluate(args)));
                return 0;
            }
            catch (Exception exception)
            {
                // Activator.CreateInstance and reflection setters wrap a thrown exception in
                // TargetInvocationException, so the inner one is printed to show the real error.
                Exception shown = exception is System.Reflection.TargetInvocationException && exception.InnerException != null ? exception.InnerException : exception;
                Console.Error.WriteLine(shown.GetType().Name + ": " + shown.Message);
                return 1;
            }
        }
    }
}
