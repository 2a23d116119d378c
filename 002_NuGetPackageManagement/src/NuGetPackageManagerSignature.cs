/*
 * Holds one allowed signing-certificate fingerprint as a hash algorithm and its expected value.
 */
using System;
using NuGet.Common;

namespace NuGet.PackageManagement;

public class NuGetPackageManagerSignature
{
    public readonly HashAlgorithmName HashAlgorithmName;
    public readonly string HashValue;

    public NuGetPackageManagerSignature(string hashAlgorithmName, string hashValue)
    {
        // Upper-casing lets "sha256" parse as SHA256, and an unknown name makes Enum.Parse throw.
        HashAlgorithmName = Enum.Parse<HashAlgorithmName>(hashAlgorithmName.ToUpper());
        HashValue = hashValue;
    }
}
