/*
 * Declares the package-manager operations the program uses: installing a package into a project
 * from source repositories, and checking that an installed package has a valid signature from an
 * allowed certificate.
 */
using NuGet.Common;
using NuGet.Packaging.Core;
using NuGet.ProjectManagement;
using NuGet.Protocol.Core.Types;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NuGet.PackageManagement;

public interface INuGetPackageManager
{
    FolderNuGetProject PackagesFolderNuGetProject { get; set; }

    Task InstallPackageAsync(NuGetProject nuGetProject,
        PackageIdentity packageIdentity, ResolutionContext resolutionContext,
        INuGetProjectContext nuGetProjectContext, SourceRepository primarySourceRepository,
        IEnumerable<SourceRepository> secondarySources, CancellationToken token);

    /// <summary>
    /// Looks for the already installed package under outputDirectory.
    /// </summary>
    Task VerifyPackageAsync(PackageIdentity packageIdentity, IEnumerable<NuGetPackageManagerSignature> signatures,
        string outputDirectory, CancellationToken token);
}
