// Stand-in for the MyBox asset: src only names its namespace (using MyBox), nothing of it is used.
namespace MyBox
{
    internal static class Placeholder { }
}
