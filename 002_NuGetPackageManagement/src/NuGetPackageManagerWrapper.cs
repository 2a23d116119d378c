/*
 * Implements INuGetPackageManager by passing installs and the packages-folder project to one
 * NuGetPackageManager built in the constructor, and adds a check of installed packages'
 * signatures. VerifyPackageAsync opens the package file and requires a signature. It then checks
 * the archive's integrity against that signature and validates the CMS signature. Finally it
 * matches the signing certificate against the allowed fingerprints, and each failed step throws
 * SignatureException.
 */
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Packaging.Signing;
using NuGet.ProjectManagement;
using NuGet.Protocol.Core.Types;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace NuGet.PackageManagement;

public class NuGetPackageManagerWrapper : INuGetPackageManager
{
    private readonly NuGetPackageManager nuGetPackageManager;

    public NuGetPackageManagerWrapper(ISourceRepositoryProvider sourceRepositoryProvider,
        ISettings settings, string packagesFolderPath)
    {
        nuGetPackageManager = new NuGetPackageManager(sourceRepositoryProvider, settings, packagesFolderPath);
    }

    public FolderNuGetProject PackagesFolderNuGetProject
    {
        get => nuGetPackageManager.PackagesFolderNuGetProject;
        set => nuGetPackageManager.PackagesFolderNuGetProject = value;
    }

    public Task InstallPackageAsync(NuGetProject nuGetProject,
        PackageIdentity packageIdentity, ResolutionContext resolutionContext,
        INuGetProjectContext nuGetProjectContext, SourceRepository primarySourceRepository,
        IEnumerable<SourceRepository> secondarySources, CancellationToken token)
        => nuGetPackageManager.InstallPackageAsync(nuGetProject, packageIdentity, resolutionContext,
            nuGetProjectContext, primarySourceRepository, secondarySources, token);

    public async Task VerifyPackageAsync(PackageIdentity packageIdentity,
        IEnumerable<NuGetPackageManagerSignature> signatures, string outputDirectory,
        CancellationToken token)
    {
        // Side-by-side paths put the version in the package folder name, so the path must follow
        // the layout the install used.
        var packagePathResolver = new PackagePathResolver(outputDirectory, true);
        var pkgPath = packagePathResolver.GetInstalledPackageFilePath(packageIdentity);
        PrimarySignature? primarySignature;

        using (ISignedPackageReader signedPackageReader = new PackageArchiveReader(pkgPath))
        {
            if (!await signedPackageReader.IsSignedAsync(token).ConfigureAwait(false))
            {
                throw new SignatureException("The package is not signed.");
            }

            primarySignature = await signedPackageReader
            .GetPrimarySignatureAsync(token).ConfigureAwait(false);

            // Compares the archive contents with the hash stored in the signature, so it has to
            // run while the reader is still open.
            await signedPackageReader
                .ValidateIntegrityAsync(primarySignature.SignatureContent, token).ConfigureAwait(false);
        }

        try
        {
            // Passing true checks only the signature value and not the certificate chain, and a
            // bad signature's CryptographicException is rethrown as SignatureException.
            primarySignature.SignedCms.CheckSignature(true);
        }
        catch (CryptographicException)
        {
            throw new SignatureException("The package signature is not valid.");
        }

        // Starts as true, so an empty fingerprint list accepts any validly signed package. Each
        // entry first resets it, and only an exact string match with the fingerprint computed
        // using that entry's algorithm sets it back to true.
        var verifySignatures = true;
        foreach (var signature in signatures)
        {
            verifySignatures = false;
            if (primarySignature.GetSigningCertificateFingerprint(signature.HashAlgorithmName) == signature.HashValue)
            {
                verifySignatures = true;
                break;
            }
        }
        if (!verifySignatures)
        {
            throw new SignatureException("The package signature did not match any of the allowed certificate fingerprints.");
        }
    }
}
