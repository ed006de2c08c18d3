/*
 * Finds the program the Windows registry registers to open a file extension and can launch it on a
 * given file. Lookup tries the merged classes root first, then the machine-wide Software\Classes
 * key, each through GetProgram. GetProgram makes two registry hops: the extension key's default
 * value names a class, and that class's shell\open\command default value holds the command line.
 * That command line is split into a program path and arguments, with %1 replaced by the file, and
 * each outcome comes back as a ZenvoriaProcessInfo holding a status, any caught exception and the
 * start info.
 */
using System;

using Microsoft.Win32;
using System.Security.AccessControl;
using System.Diagnostics;
using System.Windows.Forms;

namespace UtilitiesReport
{
    public class RegistryHelper
    {
        /// <summary>
        /// A process is started only when the lookup reports Success; any other status is returned
        /// as is. An exception from the lookup or from Process.Start becomes ErrorGeneric with the
        /// extension attached.
        /// </summary>
        public static ZenvoriaProcessInfo RunFileWithSpecifiedExtensionHandler(string extension, string file)
        {
            try
            {
                ZenvoriaProcessInfo zenvoriaPi = GetProcessStartInfoForExtension(extension, file);
                // The lookup never fills Extension, so it is set here on every returned result.
                zenvoriaPi.Extension = extension;
                if (zenvoriaPi.Status == ProcessStatus.Success)
                    Process.Start(zenvoriaPi.Process);
                return zenvoriaPi;
            }
            catch (System.Exception ex)
            {
                return new ZenvoriaProcessInfo(null, ProcessStatus.ErrorGeneric, ex, extension);
            }
        }

        /// <summary>
        /// Returns the first Success result; otherwise the result of the last attempt, so its
        /// status and exception describe the machine-wide lookup.
        /// </summary>
        public static ZenvoriaProcessInfo GetProcessStartInfoForExtension(string extension, string file)
        {
            ZenvoriaProcessInfo zenvoriaPi = new ZenvoriaProcessInfo(null, ProcessStatus.ErrorNoDefaultApp);
            RegistryKey myBaseKey = Registry.LocalMachine;
            try
            {
                zenvoriaPi = GetProgram(Registry.ClassesRoot, extension, file);
                if (zenvoriaPi != null && zenvoriaPi.Status == ProcessStatus.Success)
                {
                    return zenvoriaPi;
                }
                // If this subkey is missing, OpenSubKey returns null and GetProgram reports
                // ErrorGeneric for the null base key.
                myBaseKey = Registry.LocalMachine.OpenSubKey(@"Software\Classes", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                zenvoriaPi = GetProgram(myBaseKey, extension, file);
                if (zenvoriaPi != null && zenvoriaPi.Status == ProcessStatus.Success)
                {
                    return zenvoriaPi;
                }
            }
            catch (System.Exception ex)
            {
                zenvoriaPi = new ZenvoriaProcessInfo(null, ProcessStatus.ErrorGeneric, ex);
            }
            finally
            {
                // Only the key held in myBaseKey is closed; the classes root used by the first
                // attempt is not.
                if (myBaseKey != null)
                    myBaseKey.Close();
            }
            return zenvoriaPi;
        }


        /// <summary>
        /// A missing extension key, default value or command key reports ErrorNoDefaultApp, and
        /// anything that throws while reading or splitting the command reports ErrorGeneric.
        /// </summary>
        private static ZenvoriaProcessInfo GetProgram(RegistryKey baseKey, string extension, string file)
        {
            ZenvoriaProcessInfo zenvoriaPi = new ZenvoriaProcessInfo(null, ProcessStatus.ErrorNoDefaultApp);
            RegistryKey myKey = null;
            string value;
            try
            {
                if (baseKey == null)
                {
                    zenvoriaPi.Status = ProcessStatus.ErrorGeneric;
                    return zenvoriaPi;
                }

                myKey = baseKey.OpenSubKey(extension, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                if (myKey == null)
                {
                    zenvoriaPi.Status = ProcessStatus.ErrorNoDefaultApp;
                    return zenvoriaPi;
                }

                // A key without a default value gives null here, so ToString throws and the catch
                // reports ErrorNoDefaultApp.
                value = myKey.GetValue(null).ToString();
            }
            catch (System.Exception ex)
            {
                zenvoriaPi.Status = ProcessStatus.ErrorNoDefaultApp;
                zenvoriaPi.Exception = ex;
                return zenvoriaPi;
            }
            finally
            {
                if (myKey != null)
                    myKey.Close();
            }

            ProcessStartInfo startInfo = null;
            int cutpoint;
            string s_file;
            try
            {
                startInfo = new ProcessStartInfo();
                myKey = baseKey.OpenSubKey(value + "\\shell\\open\\command", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                if (myKey == null)
                {
                    zenvoriaPi.Status = ProcessStatus.ErrorNoDefaultApp;
                    return zenvoriaPi;
                }

                value = myKey.GetValue(null).ToString();

                // Quoted example: "C:\Tools\viewer.exe" "%1" gives FileName C:\Tools\viewer.exe
                // (the text between the first two quotes) and leaves  "%1" as arguments.
                if (value.StartsWith("\""))
                {
                    cutpoint = value.IndexOf("\"", 1);
                    startInfo.FileName = value.Substring(1, cutpoint - 1);
                    value = value.Substring(cutpoint + 1, value.Length - (cutpoint + 1));
                }
                else
                {
                    // Unquoted example: viewer.exe %1 splits at the first space into FileName
                    // viewer.exe, and removing that name leaves  %1.
                    startInfo.FileName = value.Split(' ')[0];
                    value = value.Replace(startInfo.FileName, "");
                }

                s_file = @"%1";

                // Without a %1 placeholder, a quoted one is appended only for the three executable
                // names checked below; other programs never receive the file.
                if (value.IndexOf(@"%1") == -1)
                {
                    if (startInfo.FileName.ToLower().Contains(@"excel.exe") || startInfo.FileName.ToLower().Contains(@"winword.exe") || startInfo.FileName.ToLower().Contains(@"iexplore.exe"))
                    {
                        value = string.Format(@"{0} ""{1}""", value, s_file);
                    }
                }

                // Every %1 is replaced by the file path as given, without added quotes, so quoting
                // depends on the registered command.
                value = value.Replace(s_file, file);
                startInfo.Arguments = value;
                zenvoriaPi.Status = ProcessStatus.Success;
                zenvoriaPi.Process = startInfo;
            }
            catch (System.Exception ex)
            {
                zenvoriaPi.Exception = ex;
                zenvoriaPi.Status = ProcessStatus.ErrorGeneric;
            }
            finally
            {
                if (myKey != null)
                    myKey.Close();
            }
            return zenvoriaPi;
        }

    }

    public class ZenvoriaProcessInfo
    {
        public ProcessStartInfo Process { get; set; }
        public ProcessStatus Status { get; set; }
        public Exception Exception { get; set; }
        public string Extension { get; set; }

        public ZenvoriaProcessInfo()
        {

        }

        public ZenvoriaProcessInfo(ProcessStartInfo process, ProcessStatus status)
        {
            this.Process = process;
            this.Status = status;
        }

        public ZenvoriaProcessInfo(ProcessStartInfo process, ProcessStatus status, Exception exception)
            :this(process, status)
        {
            this.Exception = exception;
        }

        /// <summary>
        /// Chains to the two-argument constructor, then sets the exception and extension; the
        /// parameterless constructor leaves every property at its default.
        /// </summary>
        public ZenvoriaProcessInfo(ProcessStartInfo process, ProcessStatus status, Exception exception, string extension)
            : this(process, status)
        {
            this.Exception = exception;
            this.Extension = extension;
        }
    }
}
