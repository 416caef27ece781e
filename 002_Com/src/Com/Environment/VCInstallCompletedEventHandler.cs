/*
 * Signature of the InstallCompleted event, which is raised after the installer process exits.
 */
using System;

namespace Com.Environment
{
    public delegate void VCInstallCompletedEventHandler(object sender, VCInstallCompletedEventArgs e);
}
