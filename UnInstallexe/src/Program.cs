/*
 * Starts Windows Installer to uninstall one product, identified by its product code.
 */
using System;
namespace UnInstallexe
{
    class Program
    {
        static void Main(string[] args)
        {
            // Runs msiexec with /x (uninstall) and /qr (reduced UI), and does not wait for it to
            // exit.
            System.Diagnostics.Process.Start(System.Environment.SystemDirectory + "\\msiexec.exe", "/x {6508F053-A0AF-4026-9B71-5E822710CEB1} /qr");
        }
    }
}
