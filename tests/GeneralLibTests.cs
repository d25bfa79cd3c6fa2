using Xunit;

namespace Tests
{
    public class GeneralLibTests
    {
    }
}
