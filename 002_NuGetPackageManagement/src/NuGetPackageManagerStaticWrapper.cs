/*
 * Forwards the latest-version lookup to the static NuGetPackageManager.GetLatestVersionAsync, so
 * callers can depend on INuGetPackageManagerStatic and swap in another implementation.
 */
using NuGet.Common;
using NuGet.ProjectManagement;
using NuGet.Protocol.Core.Types;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NuGet.PackageManagement;

public class NuGetPackageManagerStaticWrapper : INuGetPackageManagerStatic
{
    /// <summary>
    /// Arguments pass through unchanged.
    /// </summary>
    public Task<ResolvedPackage> GetLatestVersionAsync(string packageId, NuGetProject project,
        ResolutionContext resolutionContext, IEnumerable<SourceRepository> sources, ILogger log,
        CancellationToken token)
        => NuGetPackageManager.GetLatestVersionAsync(packageId, project, resolutionContext, sources, log, token);
}
