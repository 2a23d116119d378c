/*
 * Builds tiny packages in folder feeds under a per-test temporary root, signs one with a
 * self-signed certificate made on the spot, and runs the package manager wrappers against them.
 * The tests cover installing from a secondary source into a redirected folder, finding the highest
 * version across two feeds, fingerprint and integrity checks, and hash name parsing.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.PackageManagement;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Packaging.Signing;
using NuGet.ProjectManagement;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;
using Xunit;

public class NuGetPackageManagerTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary root, so folders such as feed never collide
    /// between tests; Dispose deletes the root recursively.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("nuget-wrapper-tests").FullName;

    private class ProjectContext : INuGetProjectContext
    {
        public ILogger Logger => NullLogger.Instance;
    }

    public void Dispose() => Directory.Delete(root, true);

    private string Folder(string name) => Directory.CreateDirectory(Path.Combine(root, name)).FullName;

    private static SourceRepository Source(string folder) => Repository.Factory.GetCoreV3(folder);

    /// <summary>
    /// Writes an id.version.nupkg holding one three-byte file at content/data.bin into the feed
    /// folder and returns its path.
    /// </summary>
    private static string AddPackage(string feed, string id, string version)
    {
        var builder = new PackageBuilder { Id = id, Version = NuGetVersion.Parse(version), Description = id };
        builder.Authors.Add("tests");
        builder.Files.Add(new PhysicalPackageFile(new MemoryStream(new byte[] { 1, 2, 3 })) { TargetPath = "content/data.bin" });
        var path = Path.Combine(feed, $"{id}.{version}.nupkg");
        using (var stream = File.Create(path))
        {
            builder.Save(stream);
        }
        return path;
    }

    /// <summary>
    /// Creates a self-signed RSA certificate that is valid from one day before now to one day
    /// after, with one enhanced key usage extension.
    /// </summary>
    private static X509Certificate2 CreateCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=Wrapper Tests", rsa, System.Security.Cryptography.HashAlgorithmName.SHA256,
            RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.3") }, false));
        return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
    }

    /// <summary>
    /// Writes the signed copy beside the input, then moves it over the original so the package
    /// keeps its path and file name.
    /// </summary>
    private static async Task SignAsync(string path, X509Certificate2 certificate)
    {
        var signed = path + ".signed";
        using (var options = SigningOptions.CreateFromFilePaths(path, signed, false, new X509SignatureProvider(null), NullLogger.Instance))
        using (var request = new AuthorSignPackageRequest(certificate, NuGet.Common.HashAlgorithmName.SHA256))
        {
            await SigningUtility.SignAsync(options, request, CancellationToken.None);
        }
        File.Move(signed, path, true);
    }

    /// <summary>
    /// The primary source is an empty folder, so the package can only come from the feed passed as
    /// secondary. Returns the Root of the project that received it.
    /// </summary>
    private async Task<string> InstallAsync(NuGetPackageManagerWrapper manager, string feed, PackageIdentity identity)
    {
        await manager.InstallPackageAsync(manager.PackagesFolderNuGetProject, identity, new ResolutionContext(),
            new ProjectContext(), Source(Folder("empty")), new[] { Source(feed) }, CancellationToken.None);
        return manager.PackagesFolderNuGetProject.Root;
    }

    private NuGetPackageManagerWrapper Manager() => new(null!, NullSettings.Instance, Path.Combine(root, "packages"));

    [Fact]
    public async Task InstallPackageFromSecondarySourceUnderRedirectedFolder()
    {
        var feed = Folder("feed");
        AddPackage(feed, "Alpha", "1.0.0");
        var manager = Manager();
        manager.PackagesFolderNuGetProject = new FolderNuGetProject(Path.Combine(root, "redirected"));

        var installed = await InstallAsync(manager, feed, new PackageIdentity("Alpha", NuGetVersion.Parse("1.0.0")));

        Assert.True(File.Exists(Path.Combine(installed, "Alpha.1.0.0", "Alpha.1.0.0.nupkg")));
        Assert.True(File.Exists(Path.Combine(installed, "Alpha.1.0.0", "content", "data.bin")));
        // The install went to the redirected project, so the default packages folder was never
        // created.
        Assert.False(Directory.Exists(Path.Combine(root, "packages")));
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            InstallAsync(manager, feed, new PackageIdentity("Alpha", NuGetVersion.Parse("2.0.0"))));
    }

    [Fact]
    public async Task GetLatestVersionAcrossSources()
    {
        var first = Folder("first");
        var second = Folder("second");
        AddPackage(first, "Alpha", "1.0.0");
        AddPackage(first, "Alpha", "2.0.0");
        AddPackage(second, "Alpha", "1.5.0");
        AddPackage(second, "Alpha", "3.0.0-beta");
        INuGetPackageManagerStatic manager = new NuGetPackageManagerStaticWrapper();
        // Both feeds are searched: first holds 1.0.0 and 2.0.0, and second holds 1.5.0 and
        // 3.0.0-beta.
        Task<ResolvedPackage> Latest(string id, bool prerelease) => manager.GetLatestVersionAsync(id, null!,
            new ResolutionContext(prerelease), new[] { Source(first), Source(second) }, NullLogger.Instance, CancellationToken.None);

        // Without prerelease the beta is filtered out and 2.0.0 beats 1.5.0; with prerelease,
        // 3.0.0-beta is highest. ResolvedPackage is a record, so Assert.Equal compares by value.
        Assert.Equal(new ResolvedPackage(NuGetVersion.Parse("2.0.0"), true), await Latest("Alpha", false));
        Assert.Equal(new ResolvedPackage(NuGetVersion.Parse("3.0.0-beta"), true), await Latest("Alpha", true));
        Assert.Equal(new ResolvedPackage(null, false), await Latest("Missing", true));
    }

    [Fact]
    public async Task VerifyPackageChecksSignatureAndFingerprints()
    {
        var feed = Folder("feed");
        using var certificate = CreateCertificate();
        // SHA-256 hash of the certificate as a hex string, the form the allowed fingerprint list
        // takes below.
        var fingerprint = certificate.GetCertHashString(System.Security.Cryptography.HashAlgorithmName.SHA256);
        await SignAsync(AddPackage(feed, "Signed", "1.0.0"), certificate);
        AddPackage(feed, "Unsigned", "1.0.0");
        var manager = Manager();
        var signed = new PackageIdentity("Signed", NuGetVersion.Parse("1.0.0"));
        var unsigned = new PackageIdentity("Unsigned", NuGetVersion.Parse("1.0.0"));
        var folder = await InstallAsync(manager, feed, signed);
        await InstallAsync(manager, feed, unsigned);
        var wrong = new NuGetPackageManagerSignature("sha256", new string('0', 64));

        // Passes because one listed fingerprint matches, even though wrong, which is refused on
        // its own below, does not.
        await manager.VerifyPackageAsync(signed, new[] { wrong, new NuGetPackageManagerSignature("sha256", fingerprint) },
            folder, CancellationToken.None);
        // An empty list still verifies the signature but does not restrict which certificate made
        // it.
        await manager.VerifyPackageAsync(signed, Array.Empty<NuGetPackageManagerSignature>(), folder, CancellationToken.None);
        var refused = await Assert.ThrowsAsync<SignatureException>(() =>
            manager.VerifyPackageAsync(signed, new[] { wrong }, folder, CancellationToken.None));
        Assert.Equal("The package signature did not match any of the allowed certificate fingerprints.", refused.Message);
        // An unsigned package is refused with its own message.
        refused = await Assert.ThrowsAsync<SignatureException>(() =>
            manager.VerifyPackageAsync(unsigned, new[] { wrong }, folder, CancellationToken.None));
        Assert.Equal("The package is not signed.", refused.Message);

        // Overwrites the first byte of data.bin inside the installed, signed nupkg, so its content
        // no longer matches what was signed.
        using (var archive = ZipFile.Open(Path.Combine(folder, "Signed.1.0.0", "Signed.1.0.0.nupkg"), ZipArchiveMode.Update))
        using (var content = archive.GetEntry("content/data.bin")!.Open())
        {
            content.WriteByte(9);
        }
        // Even with no fingerprints required, the tampered package is refused, so the integrity
        // check runs whatever the list holds.
        refused = await Assert.ThrowsAsync<SignatureException>(() =>
            manager.VerifyPackageAsync(signed, Array.Empty<NuGetPackageManagerSignature>(), folder, CancellationToken.None));
        Assert.StartsWith("The package integrity check failed.", refused.Message);
    }

    [Fact]
    public void SignatureParsesAlgorithmName()
    {
        Assert.Equal(NuGet.Common.HashAlgorithmName.SHA256, new NuGetPackageManagerSignature("sha256", "AB").HashAlgorithmName);
        // An algorithm name the signature type does not accept throws ArgumentException at
        // construction, while sha256 maps to SHA256.
        Assert.Throws<ArgumentException>(() => new NuGetPackageManagerSignature("md4", "AB"));
    }
}
