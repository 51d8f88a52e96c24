using System.Reflection;

[assembly: AssemblyTitle("RMSExchangeEWSPlugin")]
[assembly: AssemblyProduct("Exchange EWS Scheduling Plugin")]
[assembly: AssemblyDescription("Synchronizes RMS room schedules with Exchange room mailboxes through Exchange Web Services.")]
[assembly: AssemblyCompany("CALLABEX")]
[assembly: AssemblyCopyright("Copyright © CALLABEX 2015")]
[assembly: AssemblyTrademark("CALLABEX")]
[assembly: AssemblyVersion("1.0.0.0")]
