/*
 * Declares a lookup of the newest version of a package id across the given sources, so the static
 * call can be replaced.
 */
using NuGet.Common;
using NuGet.ProjectManagement;
using NuGet.Protocol.Core.Types;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NuGet.PackageManagement;

public interface INuGetPackageManagerStatic
{
    Task<ResolvedPackage> GetLatestVersionAsync(string packageId, NuGetProject project,
        ResolutionContext resolutionContext, IEnumerable<SourceRepository> sources, ILogger log, CancellationToken token);
}
