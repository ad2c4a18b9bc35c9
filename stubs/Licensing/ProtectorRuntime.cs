// Stand-in for the protector's runtime (start-up, dependency loading and metadata-token
// resolution of the protected build). The protected build's resources are not in the sources, so
// there is nothing to set up; its metadata tokens cannot be resolved here.
using System;

namespace AppInitializer
{
    internal static class Startup
    {
        internal static void Initialize() { }

        internal static void Run() { }
    }
}

namespace RuntimeBootstrap
{
    internal static class DependencyLoader
    {
        internal static void Initialize() { }

        internal static void LoadAll() { }
    }
}

namespace Bootstrap
{
    internal static class Bootstrapper
    {
        internal static void Warmup() { }
    }
}

namespace Bootstrap2
{
    internal static class ProgramBootstrap
    {
        internal static void Initialize() { }
    }
}

namespace TokenResolver
{
    internal static class TypeTokens
    {
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            throw new NotSupportedException("Metadata token " + token + " belongs to the protected build.");
        }
    }
}
