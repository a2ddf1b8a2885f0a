// Stand-in for Xceed Zip for .NET, a commercial library that no registry serves. Form1 only
// creates a ZipEvents, so this holds the two namespaces and that class, and nothing else.
namespace Xceed.FileSystem
{
}

namespace Xceed.Zip
{
    public class ZipEvents
    {
    }
}
