using System;
using System.Diagnostics;

namespace FentaTix.Tests
{
    /// <summary>
    /// Reads and writes the program's MariaDB database directly (through the mariadb client), for
    /// rows that no call of the program makes and for checking what a job stored.
    /// </summary>
    public static class Database
    {
        /// <summary>Runs the statements; returns the rows printed, tab-separated, one a line.</summary>
        public static string Query(string sql)
        {
            // --no-defaults ignores option files, -N drops the column-name row and -B prints rows
            // tab-separated. The port comes from FT_DB_PORT, or 3307 when it is unset.
            ProcessStartInfo start = new ProcessStartInfo("mariadb",
                "--no-defaults -h127.0.0.1 -P" + (Environment.GetEnvironmentVariable("FT_DB_PORT") ?? "3307") +
                " -ufentatix -pfentatix -N -B --default-character-set=utf8mb4 fentatix");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(sql);
                // Closing the input ends the statements, so the client runs them and exits;
                // otherwise ReadToEnd would wait for more.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(error);
                }
                return output.Trim();
            }
        }

        /// <summary>The first column of the first row, as an int.</summary>
        public static int Int(string sql)
        {
            // An empty result or a printed NULL fails int.Parse with a FormatException.
            return int.Parse(Query(sql).Split('\n')[0].Split('\t')[0]);
        }
    }
}
