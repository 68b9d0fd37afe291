// Stand-in for the MoreMountains.Tools asset: src only names its namespace (using MoreMountains.Tools), nothing of it is used.
namespace MoreMountains.Tools
{
    internal static class Placeholder { }
}
