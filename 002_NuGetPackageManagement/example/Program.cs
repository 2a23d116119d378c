// Usage: <package source: folder or feed URL> <package id> [algorithm:fingerprint ...]
using System;
using System.IO;
using System.Linq;
using System.Threading;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.PackageManagement;
using NuGet.Packaging.Core;
using NuGet.Packaging.Signing;
using NuGet.ProjectManagement;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;

var source = Repository.Factory.GetCoreV3(args[0]);
var packageId = args[1];
// Each trailing argument is split at its first colon only, so the fingerprint part keeps any later
// colons; the first part names the hash algorithm.
var signatures = args.Skip(2).Select(arg => arg.Split(':', 2))
    .Select(parts => new NuGetPackageManagerSignature(parts[0], parts[1])).ToList();
var settings = Settings.LoadDefaultSettings(null);
var packagesFolder = Directory.CreateTempSubdirectory("packages").FullName;

INuGetPackageManagerStatic staticManager = new NuGetPackageManagerStaticWrapper();
// Only this one source is searched, and the default context leaves out prerelease versions. A null
// LatestVersion therefore means no stable version, while Exists tells whether the id is there at
// all.
var resolved = await staticManager.GetLatestVersionAsync(packageId, null!, new ResolutionContext(), new[] { source },
    NullLogger.Instance, CancellationToken.None);
if (resolved.LatestVersion is null)
{
    Console.WriteLine($"{packageId}: no stable version found (exists: {resolved.Exists})");
    return 1;
}
Console.WriteLine($"Latest version of {packageId}: {resolved.LatestVersion}");

INuGetPackageManager manager = new NuGetPackageManagerWrapper(
    new SourceRepositoryProvider(settings, Repository.Provider.GetCoreV3()), settings, packagesFolder);
var identity = new PackageIdentity(packageId, resolved.LatestVersion);
// The given source is the primary one, and no secondary sources are passed.
await manager.InstallPackageAsync(manager.PackagesFolderNuGetProject, identity, new ResolutionContext(),
    new ProjectContext(), source, Array.Empty<SourceRepository>(), CancellationToken.None);
Console.WriteLine($"Installed {identity} under {packagesFolder}");

try
{
    // Throws SignatureException when the package is refused, and the message says why.
    await manager.VerifyPackageAsync(identity, signatures, packagesFolder, CancellationToken.None);
    Console.WriteLine($"Verified: the signature is valid and matches the allowed fingerprints ({signatures.Count} given)");
}
catch (SignatureException e)
{
    Console.WriteLine($"Verification refused: {e.Message}");
}
return 0;

/// <summary>
/// Supplies the logger used while installing; NullLogger discards everything written to it.
/// </summary>
class ProjectContext : INuGetProjectContext
{
    public ILogger Logger => NullLogger.Instance;
}
