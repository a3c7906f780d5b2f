// Stands in for the NatCorder video recording library: its Doc attribute and the Configuration and Frame types its interface names.
namespace NatCorderU.Docs
{
    public class DocAttribute : System.Attribute
    {
        public DocAttribute(string key) { }
    }
}

namespace NatCorderU.Core
{
    public struct Configuration { }
    public class Frame { }
}
