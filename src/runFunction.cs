/*
 * Provides a "run" expression function that starts a local program from a path and returns its
 * captured text. Execute reads the path, an optional wait flag and an optional argument string
 * using the context culture. RunLocal starts the process with settings from ConfigureStartInfo,
 * and CombineOutput merges the redirected streams into one result. If the caller does not ask to
 * wait, nothing is read and an empty string comes back. Failures are returned as text instead of
 * being thrown.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using org.matheval.Common;
namespace org.matheval.Functions
{
    /// <summary>
    /// Startet ein lokales Programm.
    /// </summary>
    public class runFunction : IFunction
    {
        /// <inheritdoc />
        public List<FunctionDef> GetInfo()
        {
            var l = new List<FunctionDef>();
            // Three overloads: path alone, path plus a wait flag of any type, and path, wait flag
            // and argument string.
            l.Add(new FunctionDef("run", new Type[] { typeof(string) }, typeof(string), 1));
            l.Add(new FunctionDef("run", new Type[] { typeof(string), typeof(object) }, typeof(string), 2));
            l.Add(new FunctionDef("run", new Type[] { typeof(string), typeof(object), typeof(string) }, typeof(string), 3));
            return l;
        }
        /// <inheritdoc />
        public object Execute(Dictionary<string, object> args, ExpressionContext dc)
        {
            try
            {
                var strPath = Afe_Common.ToString(args["1"], dc.WorkingCulture) ?? string.Empty;
                var waitForExit = false;
                // A missing or null wait flag means the call starts the program and returns at
                // once.
                if (args.TryGetValue("2", out var rawWait) && rawWait != null)
                {
                    waitForExit = Afe_Common.ToBool(rawWait, dc.WorkingCulture);
                }

                var strParameters = string.Empty;
                if (args.TryGetValue("3", out var rawParam) && rawParam != null)
                {
                    strParameters = Afe_Common.ToString(rawParam, dc.WorkingCulture) ?? string.Empty;
                }

                var result = RunLocal(strPath, strParameters, waitForExit);
                return CombineOutput(result.StandardOutput, result.StandardError);
            }
            catch (Win32Exception exception) when (exception.NativeErrorCode == 2)
            {
                return "File not found";
            }
            catch (FileNotFoundException)
            {
                return "File not found";
            }
            catch (Exception exception)
            {
                return "Error: " + exception.Message;
            }
        }
        private static RunResult RunLocal(string path, string parameters, bool waitForExit)
        {
            var result = new RunResult();
            // Disposing the Process object on return does not end the child, so a program started
            // without waiting keeps running.
            using var proc = new Process();

            ConfigureStartInfo(proc.StartInfo, path ?? string.Empty, parameters ?? string.Empty);
            result.Started = proc.Start();
            if (!result.Started)
            {
                return result;
            }
            if (!waitForExit)
            {
                return result;
            }

            // Both streams are read asynchronously before WaitForExit. Otherwise a full output or
            // error pipe would block the child, and the wait would never end.
            var stdoutTask = proc.StandardOutput.ReadToEndAsync();
            var stderrTask = proc.StandardError.ReadToEndAsync();
            proc.WaitForExit();
            // Makes sure both readers have reached end of stream after the exit before their
            // results are used.
            Task.WaitAll(stdoutTask, stderrTask);
            result.StandardOutput = stdoutTask.Result ?? string.Empty;
            result.StandardError = stderrTask.Result ?? string.Empty;
            return result;
        }

        private static void ConfigureStartInfo(ProcessStartInfo startInfo, string path, string parameters)
        {
            // Shell execution must be off for output redirection to work.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;

            if (OperatingSystem.IsMacOS())
            {
                // Surrounding quotes are removed because the path is put back inside quotes below.
                var trimmed = path.Trim().Trim('"');
                var looksLikeApp = trimmed.EndsWith(".app", StringComparison.OrdinalIgnoreCase);
                if (looksLikeApp)
                {
                    // An .app bundle is a directory, so it is started through open. -g keeps it in
                    // the background, -a names the bundle, and --args passes the parameters. For
                    // example, "/Apps/Tool.app" with "x" gives -g -a "/Apps/Tool.app" --args x.
                    startInfo.FileName = "open";
                    startInfo.Arguments = string.IsNullOrWhiteSpace(parameters)
                        ? $"-g -a \"{trimmed}\""
                        : $"-g -a \"{trimmed}\" --args {parameters}";
                    var directory = Path.GetDirectoryName(trimmed);
                    if (!string.IsNullOrWhiteSpace(directory))
                    {
                        startInfo.WorkingDirectory = directory;
                    }
                    return;
                }

                startInfo.FileName = trimmed;
                startInfo.Arguments = parameters;
                var binDir = Path.GetDirectoryName(trimmed);
                if (!string.IsNullOrWhiteSpace(binDir))
                {
                    startInfo.WorkingDirectory = binDir;
                }
                return;
            }

            // Outside macOS only whitespace is trimmed, so quotes stay in FileName. They are
            // stripped only for the working-directory lookup.
            var trimmedPath = path.Trim();
            startInfo.FileName = trimmedPath;
            startInfo.Arguments = parameters;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            var dir = Path.GetDirectoryName(trimmedPath.Trim('"'));
            if (!string.IsNullOrWhiteSpace(dir))
            {
                startInfo.WorkingDirectory = dir;
            }
        }

        /// <summary>
        /// Returns whichever stream has text, or joins both with one newline. For example, "a" and
        /// "b" give "a", newline, "b". "a" plus a newline and "b" gives the same result, with no
        /// extra blank line.
        /// </summary>
        private static string CombineOutput(string standardOutput, string standardError)
        {
            standardOutput ??= string.Empty;
            standardError ??= string.Empty;
            if (string.IsNullOrWhiteSpace(standardOutput))
            {
                return standardError;
            }
            if (string.IsNullOrWhiteSpace(standardError))
            {
                return standardOutput;
            }
            if (standardOutput.EndsWith(Environment.NewLine, StringComparison.Ordinal))
            {
                return standardOutput + standardError;
            }
            return standardOutput + Environment.NewLine + standardError;
        }

        /// <summary>
        /// Carries the start flag and the captured streams from RunLocal back to Execute. Both
        /// strings default to empty.
        /// </summary>
        private sealed class RunResult
        {
            public bool Started { get; set; }
            public string StandardOutput { get; set; } = string.Empty;
            public string StandardError { get; set; } = string.Empty;
        }
    }
}
