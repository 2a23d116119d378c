// Stands in for NuGet.PackageManagement, which the NuGet registry here does not serve: only the
// members that the 002 wrappers and this stand-in call.
using NuGet.Common;

namespace NuGet.ProjectManagement;

public abstract class NuGetProject
{
}

/// <summary>A project whose installs land in side-by-side folders under Root.</summary>
public class FolderNuGetProject : NuGetProject
{
    public FolderNuGetProject(string root)
    {
        Root = root;
    }

    public string Root { get; }
}

public interface INuGetProjectContext
{
    ILogger Logger { get; }
}
