// Stands in for NuGet.PackageManagement, which the NuGet registry here does not serve: only the
// members that the 002 wrappers call, doing the work through NuGet.Protocol and NuGet.Packaging.
// InstallPackageAsync installs the one package asked for; its dependencies are not resolved.
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Packaging.Signing;
using NuGet.ProjectManagement;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NuGet.PackageManagement;

public class ResolutionContext
{
    public ResolutionContext(bool includePrerelease = false)
    {
        IncludePrerelease = includePrerelease;
    }

    public bool IncludePrerelease { get; }
}

/// <summary>LatestVersion is null when no allowed version was found; Exists tells whether any source has the id.</summary>
public record ResolvedPackage(NuGetVersion? LatestVersion, bool Exists);

public class NuGetPackageManager
{
    private readonly ISettings settings;

    public NuGetPackageManager(ISourceRepositoryProvider sourceRepositoryProvider, ISettings settings,
        string packagesFolderPath)
    {
        this.settings = settings;
        PackagesFolderNuGetProject = new FolderNuGetProject(packagesFolderPath);
    }

    public FolderNuGetProject PackagesFolderNuGetProject { get; set; }

    /// <summary>
    /// Downloads the package from the first source that holds it, primary first, and extracts it,
    /// .nupkg kept, side by side under PackagesFolderNuGetProject.
    /// </summary>
    public async Task InstallPackageAsync(NuGetProject nuGetProject, PackageIdentity packageIdentity,
        ResolutionContext resolutionContext, INuGetProjectContext nuGetProjectContext,
        SourceRepository primarySourceRepository, IEnumerable<SourceRepository> secondarySources,
        CancellationToken token)
    {
        var logger = nuGetProjectContext.Logger;
        using var cache = new SourceCacheContext();
        foreach (var source in secondarySources.Prepend(primarySourceRepository))
        {
            var resource = await source.GetResourceAsync<FindPackageByIdResource>(token).ConfigureAwait(false);
            using var stream = new MemoryStream();
            if (!await resource.CopyNupkgToStreamAsync(packageIdentity.Id, packageIdentity.Version, stream, cache,
                    logger, token).ConfigureAwait(false))
            {
                continue;
            }

            stream.Position = 0;
            var extractionContext = new PackageExtractionContext(PackageSaveMode.Defaultv2, XmlDocFileSaveMode.None,
                ClientPolicyContext.GetClientPolicy(settings, logger), logger);
            await PackageExtractor.ExtractPackageAsync(source.PackageSource.Source, stream,
                new PackagePathResolver(PackagesFolderNuGetProject.Root, true), extractionContext, token)
                .ConfigureAwait(false);
            return;
        }

        throw new InvalidOperationException($"Package '{packageIdentity}' was not found in any source.");
    }

    /// <summary>
    /// The highest version of packageId across all sources, prerelease only where the context allows it.
    /// </summary>
    public static async Task<ResolvedPackage> GetLatestVersionAsync(string packageId, NuGetProject project,
        ResolutionContext resolutionContext, IEnumerable<SourceRepository> sources, ILogger log,
        CancellationToken token)
    {
        using var cache = new SourceCacheContext();
        NuGetVersion? latest = null;
        var exists = false;
        foreach (var source in sources)
        {
            var resource = await source.GetResourceAsync<FindPackageByIdResource>(token).ConfigureAwait(false);
            var versions = (await resource.GetAllVersionsAsync(packageId, cache, log, token).ConfigureAwait(false)).ToList();
            exists |= versions.Count > 0;
            latest = versions.Where(v => resolutionContext.IncludePrerelease || !v.IsPrerelease).Append(latest).Max();
        }

        return new ResolvedPackage(latest, exists);
    }
}
