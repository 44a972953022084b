using System.Reflection;
using System.Runtime.CompilerServices;
using Tobii.Internal.BuildInfo;

[assembly: AssemblyTitle("Tobii.EyeX.Server.Presentation")]
[assembly: AssemblyCompany(CompanyInfo.Company)]
[assembly: AssemblyVersion(VersionInfo.BuildName)]
[assembly: AssemblyFileVersion(VersionInfo.BuildName)]
[assembly: InternalsVisibleTo("Tobii.EyeX.Server.Presentation.Tests")]
